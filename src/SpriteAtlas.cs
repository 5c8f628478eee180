using UnityEngine;

/// <summary>
/// A texture of sprites, with one material for each SpriteMaterial kind.
/// </summary>
public class SpriteAtlas : ScriptableObject
{
	[SerializeField] protected Material[] m_materials = new Material[0];
	
	public Material GetMaterial(SpriteMaterial kind)
	{
		return (int)kind < m_materials.Length ? m_materials[(int)kind] : null;
	}
}
