using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state machine for the objects below it: each state has an ID, and the components below that
/// it controls (IMetaStateControlled) keep one info per state, matched by StateID. A change of
/// State tells them, and so does Start, for the first state.
/// </summary>
[AddComponentMenu("Game Building/Meta State")]
public class MetaState : MonoBehaviour
{
	[SerializeField] protected int[] m_stateIDs = new int[0];
	
	private int m_state;
	
	public int State
	{
		get { return m_state; }
		set
		{
			if (value != m_state)
			{
				m_state = value;
				NotifyControlled();
			}
		}
	}
	
	/// <summary>
	/// The nearest MetaState at or above the transform, or null.
	/// </summary>
	public static MetaState FindController(Transform transform)
	{
		for (Transform current = transform; current != null; current = current.parent)
		{
			MetaState controller = current.GetComponent<MetaState>();
			if (controller)
			{
				return controller;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Rebuilds infos with one info per state, in state order: the one with the state's ID, else a new
	/// one for it.
	/// </summary>
	public void StandardSync<T>(IMetaStateControlled controlled, ref T[] infos) where T : class, IMetaStateLinked, new()
	{
		T[] synced = new T[m_stateIDs.Length];
		for (int i = 0; i < m_stateIDs.Length; i++)
		{
			synced[i] = Array.Find(infos, info => info != null && info.StateID == m_stateIDs[i]) ?? new T { StateID = m_stateIDs[i] };
		}
		infos = synced;
	}
	
	protected void Start()
	{
		NotifyControlled();
	}
	
	private void NotifyControlled()
	{
		List<IMetaStateControlled> controlled = new List<IMetaStateControlled>();
		Gather(transform, controlled);
		foreach (IMetaStateControlled c in controlled)
		{
			c.OnMetaStateChange();
		}
	}
	
	/// <summary>
	/// Collects the controlled components at and below the transform, short of other MetaStates.
	/// </summary>
	private void Gather(Transform current, List<IMetaStateControlled> controlled)
	{
		foreach (Component c in current.GetComponents(typeof(IMetaStateControlled)))
		{
			controlled.Add((IMetaStateControlled)c);
		}
		foreach (Transform child in current)
		{
			if (!child.GetComponent<MetaState>())
			{
				Gather(child, controlled);
			}
		}
	}
}
