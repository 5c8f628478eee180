using UnityEngine;

/// <summary>Attach to any object that acts as an ItemDispenser or ItemUser when externally driven by MetaState.</summary>
/// <remarks>This is for changing the availability or usability of items via MetaState.</remarks>
[AddComponentMenu("GUI/Inventory/Item Override")]
public class ItemOverride : MonoBehaviour, IMetaStateControlled
{	/// <summary>Region for the public methods of the class.</summary>
	#region Public Methods

	public ItemManager.ItemStatus GetAvailability(InventoryItem a_CItem)
	{
		// Statuses are matched by index, so each AvailableStatuses entry must line up with
		// AvailableItems for the current state.
		for (int i = 0; i < Info[Controller.State].AvailableItems.Count; i++)
			if (Info[Controller.State].AvailableItems[i] == a_CItem)
				return Info[Controller.State].AvailableStatuses[i];
		// Unset tells ItemManager this override has no say, so dispensers are consulted next.
		return ItemManager.ItemStatus.Unset;
	}

	public ItemManager.ItemStatus GetUsability(InventoryItem a_CItem)
	{
		for (int i = 0; i < Info[Controller.State].UsableItems.Count; i++)
			if (Info[Controller.State].UsableItems[i] == a_CItem)
				return Info[Controller.State].UsableStatuses[i];
		return ItemManager.ItemStatus.Unset;
	}
	#endregion
	
	/// <summary>Register all items with the ItemManager on game start.</summary>
	private void Start()
	{	foreach (ItemOverrideInfo cInfo in Info)
		{	foreach (InventoryItem cItem in cInfo.AvailableItems)
				ItemManager.RegisterItemOverride(this, cItem);
			
			foreach (InventoryItem cItem in cInfo.UsableItems)
				ItemManager.RegisterItemOverride(this, cItem);
		}

		m_bRegistered = true;
		UpdateOverrides();
	}

	/// <summary>Unregister items from the ItemManager when destroyed.</summary>
	private void OnDestroy()
	{	foreach (ItemOverrideInfo cInfo in Info)
	    {   foreach (InventoryItem cItem in cInfo.AvailableItems)
	            ItemManager.UnregisterItemOverride(this, cItem);
	        
	        foreach (InventoryItem cItem in cInfo.UsableItems)
	            ItemManager.UnregisterItemOverride(this, cItem);
	    }
	}
	
	/// <summary>Region for the public properties of the class.</summary>
	#region Properties
	public MetaState Controller
	{	get
		{	if ((Application.isEditor && !Application.isPlaying) || !m_CController)
				m_CController = MetaState.FindController(transform);
			return m_CController;
		}
		set { m_CController = value; }
	}
	#endregion

	/// <summary>Callback for meta state changes.</summary>
	/// <remarks>Required by IMetaStateControlled. See IMetaStateControlled.cs for details.</remarks>
	public void OnMetaStateChange()
	{	if(m_bRegistered)
			UpdateOverrides();
	}

	/// <summary>Updates the item availability for all items this controller knows about.</summary>
	protected void UpdateOverrides()
	{
		if (Controller == null)
		{	Debug.LogWarning(name + " cannot handle callback without MetaState component");
			return;
		}

		// Items listed by the previous state but not by the current one are recomputed so their
		// old override status is dropped.
		if (m_CLastActiveInfo != null)
		{	foreach (InventoryItem cItem in m_CLastActiveInfo.AvailableItems)
			{	if (!Info[Controller.State].AvailableItems.Contains(cItem))
					ItemManager.UpdateItemAvailability(cItem);
			}

			foreach (InventoryItem cItem in m_CLastActiveInfo.UsableItems)
			{	if (!Info[Controller.State].UsableItems.Contains(cItem))
					ItemManager.UpdateItemUsability(cItem);
			}
		}

		// Every item in the current state is recomputed so the new override statuses take effect.
		foreach (InventoryItem cItem in Info[Controller.State].AvailableItems)
			ItemManager.UpdateItemAvailability(cItem);
		
		foreach (InventoryItem cItem in Info[Controller.State].UsableItems)
			ItemManager.UpdateItemUsability(cItem);

		m_CLastActiveInfo = Info[Controller.State];
	}
	
	protected void Reset()
	{	Info = new ItemOverrideInfo[0];
		SyncToMetaState();
	}
	
	/// <summary>Synchronizes this controller's states with MetaState.</summary>
	public void SyncToMetaState()
	{	if(Controller != null)
			Controller.StandardSync(this, ref Info);
	}
	
	/// <summary>Region for all fields and members of the class.</summary>
	#region Class members
	public ItemOverrideInfo[] Info = new ItemOverrideInfo[0];	///< the data associated with each available MetaState setting
	MetaState m_CController = null;				///< MetaState to read for determining current property values
	bool m_bRegistered = false;
	ItemOverrideInfo m_CLastActiveInfo = null;
	#endregion
}
