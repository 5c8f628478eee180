using System.Collections.Generic;
using UnityEngine;

public class ItemUser : MonoBehaviour
{
	public bool Automatic;
	public bool Animate;
	
	private Dictionary<InventoryItem, ItemManager.ItemStatus> m_usedItems = new Dictionary<InventoryItem, ItemManager.ItemStatus>();
	
	public virtual void OnAutoUse(InventoryItem a_CItem)
	{
	}
	
	public virtual bool KeepItem
	{
		get
		{
			return false;
		}
	}
	
	/// <summary>
	/// Sets the given item as immediately usable, meaning that a name will be displayed for it and
	/// the OnAutomate and OnUse functions will be called when the item is automated or dropped on this user.
	/// </summary>
	/// <param name="a_CItem">Inventory item</param>
	protected void SetItemImmediatelyUsable(InventoryItem a_CItem)
	{
		ItemManager.ItemStatus eStatus;
		// A missing key leaves eStatus at its default, Unset, which the check below treats as "not
		// registered yet".
		m_usedItems.TryGetValue(a_CItem, out eStatus);
		
		// Register only on first use so a switch from Eventual to Immediate does not register this
		// user twice.
		if(eStatus == ItemManager.ItemStatus.Unset)
			ItemManager.RegisterItemUser(this, a_CItem);
		
		// Skip the update when nothing changes, so repeated calls cost nothing and fire no
		// refresh.
		if(eStatus != ItemManager.ItemStatus.Immediate)
		{
			m_usedItems[a_CItem] = ItemManager.ItemStatus.Immediate;
			ItemManager.UpdateItemUsability(a_CItem);
		}
	}
	
	/// <summary>
	/// Sets the given item as eventually usable, meaning that an X will be displayed for it and the
	/// OnAutomate and OnUse functions will be called when the item is automated or dropped on this user.
	/// </summary>
	/// <param name="a_CItem">Inventory item</param>
	protected void SetItemEventuallyUsable(InventoryItem a_CItem)
	{
		ItemManager.ItemStatus eStatus;
		// Same pattern as the immediate case: register once, refresh only on a real change.
		m_usedItems.TryGetValue(a_CItem, out eStatus);
		
		if(eStatus == ItemManager.ItemStatus.Unset)
			ItemManager.RegisterItemUser(this, a_CItem);
		
		if(eStatus != ItemManager.ItemStatus.Eventual)
		{
			m_usedItems[a_CItem] = ItemManager.ItemStatus.Eventual;
			ItemManager.UpdateItemUsability(a_CItem);
		}
	}
	
	/// <summary>
	/// Sets the given item as unusable.
	/// </summary>
	/// <param name="a_CItem">Inventory item</param>
	protected void SetItemUnusable(InventoryItem a_CItem)
	{
		if(m_usedItems.ContainsKey(a_CItem))
		{
			// Unregister before the refresh so the recomputed usability no longer counts this
			// user.
			ItemManager.UnregisterItemUser(this, a_CItem);
			m_usedItems.Remove(a_CItem);
			ItemManager.UpdateItemUsability(a_CItem);
		}
	}
	
	/// <summary>
	/// Sets all registened inventory items as unusable.
	/// </summary>
	protected void SetAllUnusable()
	{
		if(m_usedItems.Count > 0)
		{
			// Keys are copied and the map cleared first, so UpdateItemUsability already sees this
			// user holding nothing.
			InventoryItem[] aItems = new InventoryItem[m_usedItems.Count];
			m_usedItems.Keys.CopyTo(aItems, 0);
			m_usedItems.Clear();
			
			for(int i=0; i<aItems.Length; i++)
			{
				ItemManager.UnregisterItemUser(this, aItems[i]);
				ItemManager.UpdateItemUsability(aItems[i]);
			}
		}
	}
	
	/// <summary>
	/// Gets whether a given item is immediately usable by this item user.
	/// </summary>
	/// <param name="a_CItem">Inventory item</param>
	public bool IsItemImmediatelyUsable(InventoryItem a_CItem)
	{
		ItemManager.ItemStatus eStatus;
		m_usedItems.TryGetValue(a_CItem, out eStatus);
		return eStatus == ItemManager.ItemStatus.Immediate;
	}
	
	/// <summary>
	/// Gets whether a given item is eventually usable by this item user.
	/// </summary>
	/// <param name="a_CItem">Inventory item</param>
	public bool IsItemEventuallyUsable(InventoryItem a_CItem)
	{
		ItemManager.ItemStatus eStatus;
		m_usedItems.TryGetValue(a_CItem, out eStatus);
		return eStatus == ItemManager.ItemStatus.Eventual;
	}
	
	/// <summary>
	/// Unregisters all registered items on destruction.
	/// </summary>
	protected virtual void OnDestroy()
	{
		// Usability is not refreshed here, only registrations are dropped, because the object is
		// going away.
		foreach(var pair in m_usedItems)
			ItemManager.UnregisterItemUser(this, pair.Key);
	}
}
