/*
 * Serialized group of items; Items returns the stored array itself.
 */
using UnityEngine;

public class InventoryItemBundle : ScriptableObject
{
	[SerializeField]
	protected InventoryItem[] m_items;
	
	public InventoryItem[] Items
	{get {return m_items;}}
}
