using UnityEngine;

/// <summary>
/// Settings of the platform services: the library runs on Android only, and ads can be turned off.
/// </summary>
public static class BFGLibSettings
{
	public static bool EnableBFGLib
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}
	
	public static bool DisableAds { get; set; }
}
