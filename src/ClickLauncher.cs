using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Click target that starts the action queue for the current meta state and manages which queued
/// items are available.
/// </summary>
[AddComponentMenu("Game Building/Click Launcher")]
public class ClickLauncher : ItemDispenser, IManagedInput, IMetaStateControlled
{
	public int m_priority;
	public LaunchInfo[] m_queues = new LaunchInfo[0];
	
	protected MetaState m_controller;
	protected List<IManagedInput> m_minions;
		
	// observing queued item availability
	private List<InventoryItem>[] m_queueItems = new List<InventoryItem>[0];

	public MetaState Controller
	{
		get
		{
			// In the editor outside play mode the controller is looked up again every time, so
			// hierarchy edits are picked up.
			if ((Application.isEditor && !Application.isPlaying) || !m_controller)
			{
				m_controller = MetaState.FindController(this.transform);
			}
			return m_controller;
		}
		set { m_controller = value; }
	}
	
	public int Priority { get { return m_priority; } }
	
	public bool WantsInput
	{
		get
		{
			// Indexes by the state with no bounds check; m_queues must hold one entry per meta
			// state.
			return m_queues[Controller.State].actionQueue != null;
		}
	}
	
	protected List<IManagedInput> Minions
	{
		get
		{
			if (m_minions == null)
			{
				// Gather everything that waits for input
				m_minions = new List<IManagedInput>();
				// Includes this component itself, since it also implements IManagedInput.
				foreach (Component c in gameObject.GetComponents(typeof(IManagedInput)))
				{
					m_minions.Add((IManagedInput)c);
				}
				
				// Sort by highest priority first to reflect Unity's behavior				
				m_minions.Sort((a,b) => { return b.Priority-a.Priority; });
			}
			
			return m_minions;
		}
	}
	
	protected void Reset()
	{
		m_queues = new LaunchInfo[0];
		SyncToMetaState();
	}
	
	public void OnMetaStateChange()
	{
		// Get lost if we are needed to be calledback but can find the MetaState component
		if (Controller == null)
		{
			Debug.LogWarning(name + " cannot handle callback without MetaState component");
			return;
		}
		
		// If any of objects interested in input are active...
		if (Minions.Exists(minion => minion.WantsInput))
		{
			// ...let the player interact with the machine.
			gameObject.layer = Layer.GetDefault(gameObject);
		}
		else
		{
			// If we don't wait for any input, hide from event propagation.
			gameObject.layer = Layer.GetIgnore(gameObject);
		}
		
		// NOTE: We are also for parent-child relationship differences in the inventory hierarchy
		// Alternatively, InventoryManager can make an explicit recognition of item dispensery here as well
		SetItemAvailability();
	}
	
	public void SyncToMetaState()
	{
		if (Controller != null)
		{
			Controller.StandardSync(this, ref m_queues);
		}
	}
	
	// DONE: (4110) look for the launcher's queues
	protected void SyncItems()
	{
		// Queues without an action queue keep a null slot, which SetItemAvailability skips.
		m_queueItems = new List<InventoryItem>[m_queues.Length];
		
		for (int i = 0; i < m_queues.Length; ++i)
		{
			LaunchInfo queue = m_queues[i];			
			if (queue.actionQueue != null)
			{
				// directly observing ganearated InventoryItems from queued actions
				m_queueItems[i] = GetItemsFrom(queue.actionQueue.gameObject);
			}
		}
	}
	
	// DONE: (4110) manage InventoryItem availability on meta state change
	protected void SetItemAvailability()
	{
		// If the meta state got updated so as the list of associated IDs, sync to the new state
		if (m_queues.Length != m_queueItems.Length)
		{
			SyncItems();
		}

		// Go through a list of items in other action queues
		for (int i = 0; i < m_queueItems.Length; ++i)
		{
			// Skip current queue and already set item collections
			if (i == Controller.State && Layer.IsActiveLayer(gameObject) || m_queueItems[i] == null)
			{
				continue;
			}
			
			foreach(InventoryItem queuedItem in m_queueItems[i])
			{
				// Queues of earlier states are treated as done, so their items are made
				// unavailable.
				if (i < Controller.State)
				{
					// Regardless of initial item availability, observe what should be destroyed
					// DONE: (4110) keep collecting queued action generateditem instances
					SetItemUnavailable(queuedItem);
				}
				else
				{
					SetItemEventuallyAvailable(queuedItem);
				}
			}
		}
		
		// If the current queue is the one ledt active, through inventory manager...
		// NOTE: (4110) manage manager-aware parent-child relationship
		if (Controller.State < m_queueItems.Length && m_queueItems[Controller.State] != null && Layer.IsActiveLayer(gameObject))
		{
			foreach(InventoryItem queuedItem in m_queueItems[Controller.State])
			{
				SetItemImmediatelyAvailable(queuedItem);
			}
		}
	}
	
	/// <summary>
	/// Zoom views change the active layer, so availability is recomputed on open and close.
	/// </summary>
	protected void OnZoomupChanged()
	{
		SetItemAvailability();
	}
	
	public void OnInputUp(Vector2 point)
	{
		// Every launcher on the object hears the click, but only the first hands it to the minions
		if (GetComponent<ClickLauncher>() != this)
		{
			return;
		}
		
		// sort minions by priority; execute the first belonging to current meta state
		foreach(IManagedInput minion in Minions)
		{
			// The first minion to return true consumes the click; lower priorities are skipped.
			if (minion.OnManagedInputUp())
			{
				// Something handled the input; fall through
				break;
			}
		}
	}
	
	public bool OnManagedInputUp()
	{
		ActionQueue aq = m_queues[Controller.State].actionQueue;
		if (aq != null)
		{
			aq.StartActionQueue();
			return true;
		}
		
		return false;
	}
	
	protected void Start()
	{
		SetItemAvailability();
		// Unsubscribed in OnDestroy so the static events do not keep a destroyed launcher alive.
		Zoomup.OnZoomupOpened += OnZoomupChanged;
		Zoomup.OnZoomupClosed += OnZoomupChanged;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		Zoomup.OnZoomupOpened -= OnZoomupChanged;
		Zoomup.OnZoomupClosed -= OnZoomupChanged;
	}
}
