using UnityEngine;

/// <summary>
/// Plays a sequence's frames on the Sprite of its object.
/// </summary>
[RequireComponent(typeof(Sprite))]
[AddComponentMenu("Sprites/Sprite Animation")]
public class SpriteAnimation : MonoBehaviour
{
	public SpriteSequence m_sequence;
	
	private bool m_playing;
	private float m_startTime;
	
	public void Play()
	{
		m_playing = m_sequence != null && m_sequence.m_frames.Length > 0;
		m_startTime = Time.time;
		// With no sequence or no frame there is nothing to show
		if (m_playing)
		{
			ShowFrame();
		}
	}
	
	public void Stop()
	{
		m_playing = false;
	}
	
	protected void Update()
	{
		if (m_playing)
		{
			ShowFrame();
		}
	}
	
	/// <summary>
	/// A sequence played once stops on its last frame.
	/// </summary>
	private void ShowFrame()
	{
		int frame = (int)((Time.time - m_startTime) * m_sequence.m_framesPerSecond);
		if (m_sequence.m_loop)
		{
			frame %= m_sequence.m_frames.Length;
		}
		else if (frame >= m_sequence.m_frames.Length - 1)
		{
			frame = m_sequence.m_frames.Length - 1;
			m_playing = false;
		}
		GetComponent<Sprite>().SetSpriteUV(m_sequence.m_frames[frame]);
	}
}
