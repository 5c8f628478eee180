/*
 * Draws a centered box with a prompt and two buttons whose labels reuse SettingsDifficultyMenu's
 * keys; each button hands its own option set to Choose.
 */
using UnityEngine;

/// <summary>
/// Asks a new profile for its difficulty: the choice applies its option set at the Profile layer and
/// loads StartScene.
/// </summary>
public class DifficultyScreen : SystemGUIModule
{
	[Localizable]
	public const string kChooseKey = "Choose a difficulty";
	
	[SerializeField] protected float m_width = 300;
	[SerializeField] protected OptionSet m_casualSet;
	[SerializeField] protected OptionSet m_expertSet;
	
	/// <summary>
	/// Set from outside this class; Choose passes it on unchanged.
	/// </summary>
	public static string StartScene { get; set; }
	
	public override string[] ActiveModes { get { return new string[] { "difficulty" }; } }
	
	public override void DrawGUI()
	{
		SystemGUI.StartFlexibleCenteredBox(m_width);
		GUILayout.Label(LocalText.Get(kChooseKey), SystemGUI.LocalLabelStyle);
		if (GUILayout.Button(LocalText.Get(SettingsDifficultyMenu.kCasualKey), SystemGUI.LocalButtonStyle))
		{
			Choose(m_casualSet);
		}
		if (GUILayout.Button(LocalText.Get(SettingsDifficultyMenu.kExpertKey), SystemGUI.LocalButtonStyle))
		{
			Choose(m_expertSet);
		}
		SystemGUI.EndFlexibleCenteredBox();
	}
	
	/// <summary>
	/// Adds the chosen set at the Profile layer, then calls SetStateStack, then starts loading
	/// StartScene, which must already be set by then.
	/// </summary>
	protected void Choose(OptionSet difficulty)
	{
		OptionManager.Add(difficulty, OptionLayer.Profile);
		SystemGUI.SetStateStack();
		SceneLoader.LoadSceneThroughBlack(StartScene);
	}
}
