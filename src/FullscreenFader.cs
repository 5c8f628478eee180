using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the screen in a colour while a level loads: it fades in, loads the level, and fades out.
/// It is made on first use and kept across levels.
/// </summary>
[AddComponentMenu("")]
public class FullscreenFader : MonoBehaviour
{
	public const float kFadeTime = 0.5f;
	
	protected static FullscreenFader s_instance;
	
	private Color m_color;
	private float m_alpha;
	private int m_fade;
	
	/// <summary>
	/// True while the fader covers any of the screen.
	/// </summary>
	public static bool Visible
	{
		get { return s_instance && s_instance.m_alpha > 0; }
	}
	
	/// <summary>
	/// The colour the screen is covered in, at its current opacity.
	/// </summary>
	public static Color CurrentColor
	{
		get { return Visible ? new Color(s_instance.m_color.r, s_instance.m_color.g, s_instance.m_color.b, s_instance.m_alpha) : Color.clear; }
	}
	
	public static void LoadThrough(Color color, string sceneName)
	{
		if (!s_instance)
		{
			s_instance = new GameObject("Fullscreen Fader").AddComponent<FullscreenFader>();
			DontDestroyOnLoad(s_instance.gameObject);
		}
		s_instance.StartCoroutine(s_instance.FadeThrough(color, sceneName));
	}
	
	/// <summary>
	/// A new fade takes over from one still running, which stops.
	/// </summary>
	private IEnumerator FadeThrough(Color color, string sceneName)
	{
		int fade = ++m_fade;
		m_color = color;
		while (m_alpha < 1)
		{
			m_alpha = Mathf.Min(1, m_alpha + Time.deltaTime / kFadeTime);
			yield return null;
			if (fade != m_fade)
			{
				yield break;
			}
		}
		Application.LoadLevel(sceneName);
		yield return null;
		while (m_alpha > 0 && fade == m_fade)
		{
			m_alpha = Mathf.Max(0, m_alpha - Time.deltaTime / kFadeTime);
			yield return null;
		}
	}
}
