using UnityEngine;

/// <summary>
/// Easing functions.
/// </summary>
public static class Mathfx
{
	/// <summary>
	/// Eases out on a sine: fast at first, slowing to a stop at t = 1.
	/// </summary>
	public static float Sinerp(float from, float to, float t)
	{
		return Mathf.Lerp(from, to, Mathf.Sin(Mathf.Clamp01(t) * Mathf.PI * 0.5f));
	}
}
