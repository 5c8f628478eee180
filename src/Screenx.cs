using UnityEngine;

/// <summary>
/// Screen helpers. The GUI is laid out for a 1024x768 screen.
/// </summary>
public static class Screenx
{
	/// <summary>
	/// The GUI matrix that scales the 1024x768 layout to the screen.
	/// </summary>
	public static Matrix4x4 AdjustedMatrix
	{
		get { return Matrix4x4.Scale(new Vector3(Screen.width / SystemGUI.kLayoutWidth, Screen.height / SystemGUI.kLayoutHeight, 1)); }
	}
}
