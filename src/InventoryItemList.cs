/*
 * Joins the items of every numbered resource bundle into one array. The array is built on the
 * first GetItems call and reused afterwards.
 */
using UnityEngine;

public class InventoryItemList : ScriptableObject
{
	public const int kItemsPerBundle = 100;
	
	[SerializeField]
	protected int m_numBundles;
	
	InventoryItem[] m_inventoryItems;
	bool m_loadedItems = false;

	public InventoryItem[] GetItems()
	{
		if(!m_loadedItems)
		{
			LoadItems();
		}

		return m_inventoryItems;
	}
	
	void LoadItems()
	{
		m_loadedItems = true;

		// Load bundles
		InventoryItemBundle[] bundles = new InventoryItemBundle[m_numBundles];
		int totalItems = 0;
		for(int i = 0; i < m_numBundles; ++i)
		{
			// With m_numBundles 2, this loads bundle0 and then bundle1.
			bundles[i] = Resources.Load(ResourcePathForBundle(i)) as InventoryItemBundle;
			totalItems += bundles[i].Items.Length;
		}
		
		// Copy items into single array
		m_inventoryItems = new InventoryItem[totalItems];
		// Offset where the next bundle starts: bundles of 100 and 40 items are copied to 0 and
		// 100, filling 140 slots.
		int itemArrayPtr = 0;
		for(int i = 0; i < bundles.Length; ++i)
		{
			System.Array.Copy(bundles[i].Items, 0, m_inventoryItems, itemArrayPtr, bundles[i].Items.Length);
			itemArrayPtr += bundles[i].Items.Length;
		}
	}
	
	string ResourcePathForBundle(int index)
	{
		return "InventoryItemBundles/bundle" + index;
	}
	
	/// <summary>
	/// Same bundle as ResourcePathForBundle, written as a project asset path.
	/// </summary>
	string AssetPathForBundle(int index)
	{
		return "Assets/Resources/InventoryItemBundles/bundle" + index + ".asset";
	}
}
