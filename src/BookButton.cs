using UnityEngine;

/// <summary>
/// The journal button of the game's GUI; pages collected for the journal fly to it.
/// </summary>
[AddComponentMenu("GUI/Book Button")]
public class BookButton : MonoBehaviour
{
	public const float kFlightTime = 0.75f;
	
	protected static BookButton s_instance;
	
	public static void CollectJournalItem(Transform from, SpriteUV spriteUV, SpriteMaterial material)
	{
		Sprite page = Sprite.Create("Journal Page", from.position, spriteUV, material);
		s_instance.StartCoroutine(page.FlyTo(s_instance.transform, kFlightTime));
	}
	
	protected void Awake()
	{
		s_instance = this;
	}
}
