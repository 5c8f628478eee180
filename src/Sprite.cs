using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one sprite of an atlas on the MeshRenderer beside it, in the atlas's material of its kind.
/// No sprite hides the renderer.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("Sprites/Sprite")]
public class Sprite : MonoBehaviour
{
	public SpriteUV m_spriteUV;
	public SpriteMaterial m_material;
	
	private Material m_atlasMaterial;
	
	public SpriteMaterial SpriteMaterial
	{
		get { return m_material; }
	}
	
	public SpriteUV GetSpriteUV()
	{
		return m_spriteUV;
	}
	
	/// <summary>
	/// The atlas's material is applied only when it changes, so a tint set on the renderer's own
	/// material stays.
	/// </summary>
	public void SetSpriteUV(SpriteUV spriteUV)
	{
		m_spriteUV = spriteUV;
		renderer.enabled = spriteUV != null;
		if (spriteUV != null && spriteUV.atlas != null)
		{
			Material atlasMaterial = spriteUV.atlas.GetMaterial(m_material);
			if (atlasMaterial != m_atlasMaterial)
			{
				m_atlasMaterial = atlasMaterial;
				renderer.sharedMaterial = atlasMaterial;
			}
		}
	}
	
	/// <summary>
	/// Fades out, changes to the sprite, and fades back in, over the time.
	/// </summary>
	public void FadeToSpriteUV(SpriteUV spriteUV, float time)
	{
		StartCoroutine(FadeTo(spriteUV, time));
	}
	
	private IEnumerator FadeTo(SpriteUV spriteUV, float time)
	{
		Color color = renderer.material.color;
		for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
		{
			if (elapsed >= time / 2 && m_spriteUV != spriteUV)
			{
				SetSpriteUV(spriteUV);
			}
			color.a = Mathf.Abs(1 - 2 * elapsed / time);
			renderer.material.color = color;
			yield return null;
		}
		SetSpriteUV(spriteUV);
		color.a = 1;
		renderer.material.color = color;
	}
	
	/// <summary>
	/// A new sprite showing the sprite UV in that kind of material, at the position.
	/// </summary>
	public static Sprite Create(string name, Vector3 position, SpriteUV spriteUV, SpriteMaterial material)
	{
		Sprite sprite = new GameObject(name).AddComponent<Sprite>();
		sprite.transform.position = position;
		sprite.m_material = material;
		sprite.SetSpriteUV(spriteUV);
		return sprite;
	}
	
	/// <summary>
	/// Moves the sprite to the target over the time, then destroys its object.
	/// </summary>
	public IEnumerator FlyTo(Transform target, float time)
	{
		Vector3 from = transform.position;
		for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(from, target.position, elapsed / time);
			yield return null;
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Puts the sprite on whole pixels, so that it draws sharp.
	/// </summary>
	public void AlignToScreen()
	{
		Vector3 position = transform.position;
		transform.position = new Vector3(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), position.z);
	}
}
