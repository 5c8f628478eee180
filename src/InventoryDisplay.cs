using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory bar: one InventoryDisplayItem for each item of the list, shown while the player
/// holds or seeks the item, with the quantity held over the quantity sought, laid out from the
/// scroll target. A press on a held item selects it, or hands it to its automatic user; a release
/// drops the selection.
/// </summary>
[AddComponentMenu("GUI/Inventory/Inventory Display")]
public class InventoryDisplay : MonoBehaviour
{
	public const float kFlightTime = 0.75f;
	
	[SerializeField] protected InventoryItemList m_itemList;
	[SerializeField] protected InventoryDisplayItem m_itemPrefab;
	[SerializeField] protected float m_itemSpacing = 10;
	
	protected static InventoryDisplay s_instance;
	private static InventoryItem s_selectedItem;
	private static int s_scrollTarget;
	
	private List<InventoryDisplayItem> m_displayItems = new List<InventoryDisplayItem>();
	// Items flying to the bar, with the variable that gave each; they count once they land
	private List<KeyValuePair<InventoryItem, StateBool>> m_arriving = new List<KeyValuePair<InventoryItem, StateBool>>();
	
	public static event Action<InventoryItem> SelectedItemChanged;
	
	public static InventoryItem CurrentlySelectedItem
	{
		get { return s_selectedItem; }
	}
	
	/// <summary>
	/// Set by the user that took the selected item, before the selection is dropped.
	/// </summary>
	public static bool UsedSelectedItem { get; set; }
	
	public static bool Hidden
	{
		get { return InventoryTab.ForceHide; }
	}
	
	/// <summary>
	/// Moves the first item shown by that many items; the bar keeps it within the shown items.
	/// </summary>
	public static void AdjustScrollTarget(int adjustment)
	{
		s_scrollTarget += adjustment;
	}
	
	/// <summary>
	/// Flies the item's sprite from there to its place in the bar. The quantity the variable gave
	/// shows once it lands.
	/// </summary>
	public static void AnimateItemAcquisition(InventoryItem item, Transform from, SpriteUV spriteUV, SpriteMaterial material, StateBool stateVariable)
	{
		s_instance.StartCoroutine(s_instance.FlyToBar(item, from.position, spriteUV, material, stateVariable));
	}
	
	protected void Awake()
	{
		s_instance = this;
		s_selectedItem = null;
		s_scrollTarget = 0;
		foreach (InventoryItem item in m_itemList.GetItems())
		{
			InventoryDisplayItem display = (InventoryDisplayItem)Instantiate(m_itemPrefab);
			display.transform.parent = transform;
			display.Item = item;
			display.NeedsFullPositionUpdate = true;
			m_displayItems.Add(display);
		}
		ItemManager.ItemUsabilityChanged += OnItemUsabilityChanged;
		ItemManager.ItemAvailabilityChanged += OnItemAvailabilityChanged;
	}
	
	protected void OnDestroy()
	{
		ItemManager.ItemUsabilityChanged -= OnItemUsabilityChanged;
		ItemManager.ItemAvailabilityChanged -= OnItemAvailabilityChanged;
	}
	
	protected void Update()
	{
		List<InventoryDisplayItem> shown = new List<InventoryDisplayItem>();
		foreach (InventoryDisplayItem display in m_displayItems)
		{
			int held = DisplayedQuantity(display.Item);
			int sought = display.Item.Seeking;
			// An arriving item's slot takes its place in the row, so that the item lands there
			if (Hidden || held + sought == 0 && !m_arriving.Exists(a => a.Key == display.Item))
			{
				display.Hide();
				continue;
			}
			display.Show();
			display.SetQuantityDisplayed(held, sought);
			shown.Add(display);
		}
		
		// Lay the shown items out in a row that starts at the scroll target
		s_scrollTarget = Mathf.Clamp(s_scrollTarget, 0, Mathf.Max(0, shown.Count - 1));
		float x = 0;
		float scrollOffset = 0;
		for (int i = 0; i < shown.Count; i++)
		{
			if (i == s_scrollTarget)
			{
				scrollOffset = x;
			}
			shown[i].TargetHorizontalPosition = x + shown[i].DisplayWidth / 2;
			x += shown[i].DisplayWidth + m_itemSpacing;
		}
		foreach (InventoryDisplayItem display in shown)
		{
			display.TargetHorizontalPosition -= scrollOffset;
			display.UpdateSize();
			display.UpdatePosition();
		}
	}
	
	/// <summary>
	/// Input comes after HybridInput's Update, so a user under a release has taken the selection
	/// before it is dropped.
	/// </summary>
	protected void LateUpdate()
	{
		if (Input.GetMouseButtonDown(0))
		{
			InventoryDisplayItem pressed = m_displayItems.Find(d => d.gameObject == HybridInput.LastHovered);
			if (pressed != null && !Hidden && DisplayedQuantity(pressed.Item) > 0)
			{
				if (pressed.AutoUser != null)
				{
					pressed.AutoUser.OnAutoUse(pressed.Item);
					UsedSelectedItem = false;
				}
				else
				{
					Select(pressed.Item);
				}
			}
		}
		else if (Input.GetMouseButtonUp(0) && s_selectedItem != null)
		{
			// A used item is spent through its variables; either way the bar shows what is left
			Select(null);
			UsedSelectedItem = false;
		}
	}
	
	private void Select(InventoryItem item)
	{
		s_selectedItem = item;
		if (SelectedItemChanged != null)
		{
			SelectedItemChanged(item);
		}
	}
	
	private int DisplayedQuantity(InventoryItem item)
	{
		int quantity = item.Quantity;
		foreach (KeyValuePair<InventoryItem, StateBool> arrival in m_arriving)
		{
			if (arrival.Key == item)
			{
				quantity -= item.VarQuantityEffect(arrival.Value);
			}
		}
		return quantity;
	}
	
	private void OnItemUsabilityChanged(InventoryItem item, ItemUser user, ItemManager.ItemStatus status)
	{
		InventoryDisplayItem display = m_displayItems.Find(d => d.Item == item);
		if (display != null)
		{
			display.SetItemUsability(item, user, status);
		}
	}
	
	private void OnItemAvailabilityChanged(InventoryItem item, ItemDispenser dispenser, ItemManager.ItemStatus status)
	{
		InventoryDisplayItem display = m_displayItems.Find(d => d.Item == item);
		if (display != null)
		{
			display.SetItemAvailability(item, dispenser, status);
		}
	}
	
	/// <summary>
	/// An item that the bar does not list flies to the bar itself.
	/// </summary>
	private IEnumerator FlyToBar(InventoryItem item, Vector3 from, SpriteUV spriteUV, SpriteMaterial material, StateBool stateVariable)
	{
		KeyValuePair<InventoryItem, StateBool> arrival = new KeyValuePair<InventoryItem, StateBool>(item, stateVariable);
		m_arriving.Add(arrival);
		InventoryDisplayItem target = m_displayItems.Find(d => d.Item == item);
		Sprite flying = Sprite.Create(item.name + " Acquisition", from, spriteUV, material);
		yield return StartCoroutine(flying.FlyTo(target != null ? target.transform : transform, kFlightTime));
		m_arriving.Remove(arrival);
	}
}
