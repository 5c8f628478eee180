using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects, each on an AudioSource of the manager's object, which is kept across levels.
/// </summary>
public static class AudioManager
{
	private static GameObject s_object;
	
	/// <summary>
	/// Plays the clip and returns its source; no clip plays nothing. An exclusive clip that is already
	/// playing is not started again.
	/// </summary>
	public static AudioSource PlaySFX(AudioClip clip, bool exclusive = false)
	{
		if (clip == null)
		{
			return null;
		}
		if (!s_object)
		{
			s_object = new GameObject("Audio Manager");
			Object.DontDestroyOnLoad(s_object);
		}
		AudioSource[] sources = s_object.GetComponents<AudioSource>();
		AudioSource playing = System.Array.Find(sources, s => s.isPlaying && s.clip == clip);
		if (exclusive && playing)
		{
			return playing;
		}
		AudioSource source = System.Array.Find(sources, s => !s.isPlaying) ?? s_object.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		return source;
	}
}
