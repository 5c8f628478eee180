/*
 * Lets a scene object take inventory items on behalf of User. Start marks each item User wants as
 * immediately usable and keeps the object on the ignore layer until an item is selected. A drop or
 * an auto-use hands the item to User, and if User accepts it the selected item is flagged as used.
 */
using UnityEngine;

[AddComponentMenu("Input/Item Catcher")]
public class ItemCatcher : ItemUser
{
	/// <summary>
	/// Must be assigned before Start runs, since Start reads its desired items.
	/// </summary>
	public ICaughtItemUser User { get; set; }
	
	public void OnInputUp()
	{
		InventoryItem selectedItem = InventoryDisplay.CurrentlySelectedItem;
		if(User.ItemUsed(selectedItem))
		{
			InventoryDisplay.UsedSelectedItem = true;
		}
	}

	protected void Start()
	{
		foreach(InventoryItem item in User.DesiredItems())
		{
			SetItemImmediatelyUsable(item);
		}
		InventoryDisplay.SelectedItemChanged += OnSelectedItemChanged;
		Layer.SetLayerRecursive(gameObject, Layer.GetIgnore(gameObject));
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		InventoryDisplay.SelectedItemChanged -= OnSelectedItemChanged;
	}
	
	/// <summary>
	/// Switching to the default layer only while an item is selected means the catcher can only be
	/// hit while the player holds an item.
	/// </summary>
	protected void OnSelectedItemChanged(InventoryItem newItem)
	{
		if(newItem == null)
			Layer.SetLayerRecursive(gameObject, Layer.GetIgnore(gameObject));
		else
			Layer.SetLayerRecursive(gameObject, Layer.GetDefault(gameObject));
	}
	
	public override void OnAutoUse(InventoryItem item)
	{
		if(User.ItemUsed(item))
		{
			InventoryDisplay.UsedSelectedItem = true;
		}
	}
}
