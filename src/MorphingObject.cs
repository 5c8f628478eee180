using UnityEngine;

[RequireComponent(typeof(Sprite))]
public class MorphingObject : MonoBehaviour
{
	public SpriteUV	FirstSprite;	/// The first sprite
	public SpriteUV	SecondSprite;	/// The second sprite
	public float	AverageChangeTime; /// The amount of time to wait between changing sprites
	public float	ChangeTimeRandomness; /// A random amount of time to add or remove from average before each change
	public float	FadeTime; /// How long the changing fade should take
	public string	Name; /// The name to show when the mouse cursor passes
	public float	FlyDownSpeed; /// How fast does the object fly away?
	public AudioClip ClickedSound; /// The sound that plays when the object is clicked
	public StateBool FoundVar;	/// The state variable that keeps track of if the object has been found

	private float m_fNextChange;
	private bool m_bFirstSprite;
	private Sprite m_CSprite;
	private bool m_bFound;

	private void Start()
	{
		// An object already found is destroyed at once so it never appears again.
		if(FoundVar != null && FoundVar.Value)
		{
			DestroyImmediate(gameObject);
			return;
		}
		m_bFound = false;
		m_CSprite = GetComponent<Sprite>();
		m_CSprite.SetSpriteUV(FirstSprite);
		// Random first delay so several objects do not flip in step.
		m_fNextChange = Time.time + Random.Range(0, AverageChangeTime);
		m_bFirstSprite = true;
	}

	private void Update()
	{
		if(m_bFound)
		{
			// Moves a fixed distance each frame, so the fall speed depends on the frame rate.
			gameObject.transform.Translate(Vector3.down * FlyDownSpeed);
			// FoundVar is set only once the object falls below y = -1000, not at the click.
			if(gameObject.transform.position.y < -1000)
			{
				if(FoundVar != null)
				{
					FoundVar.Value = true;
				}
				DestroyImmediate(gameObject);
			}
		}
		else if(Time.time > m_fNextChange)
		{
			m_bFirstSprite = !m_bFirstSprite;
			SpriteUV CSpriteUV = m_bFirstSprite ? FirstSprite : SecondSprite;
			if(FadeTime > 0)
			{
				m_CSprite.FadeToSpriteUV(CSpriteUV, FadeTime);
			}
			else
			{
				m_CSprite.SetSpriteUV(CSpriteUV);
			}
			// For example average 5 and randomness 1 gives the next flip 4 to 6 seconds later.
			m_fNextChange = Time.time + AverageChangeTime + Random.Range(-ChangeTimeRandomness, ChangeTimeRandomness);
		}
	}

	public void OnInputDown()
	{
		m_bFound = true;
		if(ClickedSound != null)
		{
			AudioManager.PlaySFX(ClickedSound);
		}
	}
}
