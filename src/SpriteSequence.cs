using UnityEngine;

/// <summary>
/// The frames of a sprite animation, at a frame rate, played once or looped.
/// </summary>
public class SpriteSequence : ScriptableObject
{
	public SpriteUV[] m_frames = new SpriteUV[0];
	public float m_framesPerSecond = 12;
	public bool m_loop;
}
