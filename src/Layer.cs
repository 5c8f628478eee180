using UnityEngine;

/// <summary>
/// The layers objects take for input: an object takes input on its area's layer (its zoomup's, else
/// 0) and ignores it on layer 2, Unity's Ignore Raycast.
/// </summary>
public static class Layer
{
	public const int kDefault = 0;
	public const int kIgnoreRaycast = 2;
	
	public static int GetDefault(GameObject go)
	{
		for (Transform current = go.transform; current != null; current = current.parent)
		{
			Zoomup zoomup = current.GetComponent<Zoomup>();
			if (zoomup)
			{
				return zoomup.ZoomupLayer;
			}
		}
		return kDefault;
	}
	
	public static int GetIgnore(GameObject go)
	{
		return kIgnoreRaycast;
	}
	
	/// <summary>
	/// Whether the object's area is the one in front.
	/// </summary>
	public static bool IsActiveLayer(GameObject go)
	{
		return GetDefault(go) == Zoomup.FrontLayer;
	}
	
	public static int Mask(int layer)
	{
		return 1 << layer;
	}
	
	public static void SetLayerRecursive(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayerRecursive(child.gameObject, layer);
		}
	}
}
