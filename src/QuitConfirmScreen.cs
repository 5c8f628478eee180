using UnityEngine;

/// <summary>
/// Menu module shown in the state QuitWithConfirmButton pushes: it asks whether to quit, and Yes
/// quits while No goes back.
/// </summary>
public class QuitConfirmScreen : SystemGUIModule
{
	[Localizable]
	public const string kConfirmQuitKey = "Are you sure you want to quit?";
	[Localizable]
	public const string kYesKey = "Yes";
	[Localizable]
	public const string kNoKey = "No";
	
	[SerializeField] protected	float		m_drawWidth;
	[SerializeField] protected	string		m_confirmQuitState;
	
	public override string[] ActiveModes { get { return new string[] { m_confirmQuitState }; } }
	
	public override void DrawGUI()
	{
		SystemGUI.StartFlexibleCenteredBox(m_drawWidth);
		
		GUILayout.Label(LocalText.Get(kConfirmQuitKey), SystemGUI.LocalLabelStyle);
		
		// The profile is saved by ProfileManager when the application quits.
		if (GUILayout.Button(LocalText.Get(kYesKey), SystemGUI.LocalButtonStyle))
		{
			Application.Quit();
		}
		if (GUILayout.Button(LocalText.Get(kNoKey), SystemGUI.LocalButtonStyle))
		{
			SystemGUI.PopState();
		}
		
		SystemGUI.EndFlexibleCenteredBox();
	}
	
	/// <summary>
	/// Escape behaves the same as No.
	/// </summary>
	public override void HandleEscape()
	{
		SystemGUI.PopState();
	}
}
