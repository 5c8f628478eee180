using UnityEngine;

/// <summary>
/// Plays one spoken line at a time, with its subtitle, for the line's duration.
/// </summary>
public static class Subtitles
{
	private static SubtitledAudio s_current;
	private static AudioSource s_source;
	private static float s_endTime;
	
	public static bool IsPlaying
	{
		get { return s_current && Time.time < s_endTime; }
	}
	
	public static void PlaySubtitle(SubtitledAudio subtitle)
	{
		HaltSubtitle();
		s_current = subtitle;
		s_endTime = Time.time + subtitle.Duration();
		s_source = AudioManager.PlaySFX(subtitle.m_audio);
	}
	
	public static void HaltSubtitle()
	{
		if (s_source)
		{
			s_source.Stop();
		}
		s_current = null;
	}
}
