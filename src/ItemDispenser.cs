using System.Collections.Generic;
using UnityEngine;

/// <summary>Gives items to the player.</summary>
public class ItemDispenser : MonoBehaviour
{	/// <summary>Region for the protected methods.</summary>
	#region Protected Methods
	/// <summary>Sets the item as immediately available.</summary>
	/// <param name="a_CItem">The InventoryItem that becomes available from this ItemDispenser.</param>
	protected void SetItemImmediatelyAvailable(InventoryItem a_CItem)
	{	ItemManager.ItemStatus eStatus;
		// A missing key leaves eStatus at its default, Unset, which marks the first time this
		// dispenser reports the item.
		m_dispensedItems.TryGetValue(a_CItem, out eStatus);
		// Registers with the manager only once per item; later status changes just update the
		// local record.
		if (eStatus == ItemManager.ItemStatus.Unset)
			ItemManager.RegisterItemDispenser(this, a_CItem);

		// The manager is told only on an actual change, so repeated calls do not rebroadcast.
		if (eStatus != ItemManager.ItemStatus.Immediate)
		{	m_dispensedItems[a_CItem] = ItemManager.ItemStatus.Immediate;
			ItemManager.UpdateItemAvailability(a_CItem);
		}
	}

	/// <summary>Sets the item as eventually available.</summary>
	/// <param name="a_CItem">The InventoryItem that becomes available from this ItemDispenser.</param>
	protected void SetItemEventuallyAvailable(InventoryItem a_CItem)
	{	ItemManager.ItemStatus eStatus;
		m_dispensedItems.TryGetValue(a_CItem, out eStatus);
		if (eStatus == ItemManager.ItemStatus.Unset)
			ItemManager.RegisterItemDispenser(this, a_CItem);

		if (eStatus != ItemManager.ItemStatus.Eventual)
		{	m_dispensedItems[a_CItem] = ItemManager.ItemStatus.Eventual;
			ItemManager.UpdateItemAvailability(a_CItem);
		}
	}
	
	/// <summary>Sets the item as unavailable.</summary>
	/// <param name="a_CItem">The InventoryItem that becomes unavailable from this ItemDispenser.</param>
	protected void SetItemUnavailable(InventoryItem a_CItem)
	{
		if (m_dispensedItems.ContainsKey(a_CItem))
		{	ItemManager.UnregisterItemDispenser(this, a_CItem);
			m_dispensedItems.Remove(a_CItem);
			ItemManager.UpdateItemAvailability(a_CItem);
		}
	}

	/// <summary>Sets all the items as unavailable.</summary>
	protected void SetAllUnavailable()
	{
		if (m_dispensedItems.Count > 0)
		{	InventoryItem[] acItems = new InventoryItem[m_dispensedItems.Count];
			m_dispensedItems.Keys.CopyTo(acItems, 0);
			m_dispensedItems.Clear();

			for (int i = 0; i < acItems.Length; i++)
			{	ItemManager.UnregisterItemDispenser(this, acItems[i]);
				ItemManager.UpdateItemAvailability(acItems[i]);
			}
		}
	}
	#endregion
	
	/// <summary>Region for the public methods.</summary>
	#region Public Methods
	/// <summary>Returns whether the dispenser has the specified item as available.</summary>
	/// <param name="a_CItem">The InventoryItem to check.</param>
	/// <returns>Whether the specified item is immediately available from this ItemDispenser.</returns>
	public bool IsItemImmediatelyAvailable(InventoryItem a_CItem)
	{	ItemManager.ItemStatus eStatus;
		m_dispensedItems.TryGetValue(a_CItem, out eStatus);
		return eStatus == ItemManager.ItemStatus.Immediate;
	}

	/// <summary>Returns whether the dispenser has the specified item available later, on the other side of a requirement.</summary>
	/// <param name="a_CItem">The InventoryItem to check.</param>
	/// <returns>Whether the specified item is eventually available from this ItemDispenser.</returns>
	public bool IsItemEventuallyAvailable(InventoryItem a_CItem)
	{	ItemManager.ItemStatus eStatus;
		m_dispensedItems.TryGetValue(a_CItem, out eStatus);
		return eStatus == ItemManager.ItemStatus.Eventual;
	}
	#endregion

	/// <summary>Cleanup method.</summary>
	protected virtual void OnDestroy()
	{
		foreach (InventoryItem cDispensedItem in m_dispensedItems.Keys)
			ItemManager.UnregisterItemDispenser(this, cDispensedItem);
	}

	/// <summary>Gets a list of items given by a game object.</summary>
	/// <returns>The list of InventoryItems the given GameObject grants.</returns>
	/// <param name="a_CObject">The GameObject to retrieve a list of items from.</param>
	protected List<InventoryItem> GetItemsFrom(GameObject a_CObject)
	{	List<InventoryItem> cItems = new List<InventoryItem>();
		// One entry per GetItemAction on the object, so duplicates are kept.
		foreach (GetItemAction cGetItemAction in a_CObject.GetComponents<GetItemAction>())
			cItems.Add(cGetItemAction.m_item);

		return cItems;
	}

	/// <summary>Region for all fields and members of the class.</summary>
	#region Class members
	Dictionary<InventoryItem, ItemManager.ItemStatus> m_dispensedItems = new Dictionary<InventoryItem, ItemManager.ItemStatus>();	///< all items this dispenser knows about
	#endregion
}
