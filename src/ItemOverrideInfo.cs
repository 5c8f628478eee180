/*
 * Serializable data holder pairing available and usable inventory items and statuses with a state
 * ID for IMetaStateLinked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemOverrideInfo : IMetaStateLinked
{
	private int m_nMSI_ID;
	
	public List<InventoryItem> AvailableItems;
	public List<ItemManager.ItemStatus> AvailableStatuses;
	public List<InventoryItem> UsableItems;
	public List<ItemManager.ItemStatus> UsableStatuses;

	public int StateID
	{
		get
		{
			return m_nMSI_ID;
		}
		set
		{
			m_nMSI_ID = value;
		}
	}
}
