/// <summary>
/// The tab of the inventory bar: how large the large items are, and whether the bar is forced
/// hidden.
/// </summary>
public static class InventoryTab
{
	private static float s_largeItemSizeParameter = 1;
	private static float s_largeItemSizeParameterClamp = 1;
	
	/// <summary>
	/// From 0, large items at small size, to 1, at full size.
	/// </summary>
	public static float LargeItemSizeParameter
	{
		get { return s_largeItemSizeParameter; }
		set { s_largeItemSizeParameter = value; }
	}
	
	public static float LargeItemSizeParameterClamp
	{
		get { return s_largeItemSizeParameterClamp; }
		set { s_largeItemSizeParameterClamp = value; }
	}
	
	public static bool ForceHide { get; set; }
}
