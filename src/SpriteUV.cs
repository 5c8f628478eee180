using UnityEngine;

/// <summary>
/// One sprite of an atlas: its size in pixels and the atlas it is cut from.
/// </summary>
public class SpriteUV : ScriptableObject
{
	public Vector2 size;
	public SpriteAtlas atlas;
}
