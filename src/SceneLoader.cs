using UnityEngine;

/// <summary>
/// Loads scenes behind a full-screen fade.
/// </summary>
public static class SceneLoader
{
	public static void LoadSceneThroughBlack(string sceneName)
	{
		FullscreenFader.LoadThrough(Color.black, sceneName);
	}
	
	public static void LoadSceneThroughWhite(string sceneName)
	{
		FullscreenFader.LoadThrough(Color.white, sceneName);
	}
}
