using UnityEngine;

/// <summary>
/// A spoken line with a subtitle: its audio sets how long it plays.
/// </summary>
public class SubtitledAudio : ScriptableObject
{
	public AudioClip m_audio;
	
	public float Duration()
	{
		return m_audio ? m_audio.length : 0;
	}
}
