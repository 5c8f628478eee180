using UnityEngine;

/// <summary>
/// The options screen: volume, handedness, OK, and the copyright and version labels.
/// </summary>
public class SettingsMenu : SystemGUIModule
{
	[Localizable]
	public const string kOptionsKey = "Options";
	[Localizable]
	public const string kVolumeKey = "Volume";
	[Localizable]
	public const string kHandednessKey = "Handedness";
	[Localizable]
	public const string kLeftKey = "Left";
	[Localizable]
	public const string kRightKey = "Right";
	[Localizable]
	public const string kOkKey = "OK";
	[Localizable]
	public const string kVersionKey = "Version";
	
	[SerializeField] protected float m_width = 400;
	[SerializeField] protected OptionBool m_isLeftHandedOption;
	[SerializeField] protected OptionSet m_leftHandedSet;
	[SerializeField] protected OptionSet m_rightHandedSet;
	[SerializeField] protected string m_copyrightNotice;
	[SerializeField] protected string m_version;
	
	/// <summary>
	/// The style of the copyright and version labels.
	/// </summary>
	protected GUIStyle BusinessLabelLocalized { get; set; }
	
	public override string[] ActiveModes { get { return new string[] { "options" }; } }
	
	public override void DrawGUI()
	{
		// Rebuilt on each draw, before the two labels that use it.
		BusinessLabelLocalized = FontManager.MakeSubstituteStyle("BusinessLabel");
		
		SystemGUI.StartFlexibleCenteredBox(m_width);
		GUILayout.Label(LocalText.Get(kOptionsKey), SystemGUI.LocalLabelStyle);
		DrawVolumeControls();
		DrawHandednessControls();
		DrawOkButton();
		DrawCopyrightNotice();
		// Closes only the vertical group StartFlexibleCenteredBox opened, so the version label
		// sits below it inside the same area; the flexible space and area are then closed by hand.
		GUILayout.EndVertical();
		DrawVersionInfo();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}
	
	protected void DrawVolumeControls()
	{
		GUILayout.Label(LocalText.Get(kVolumeKey), SystemGUI.LocalLabelStyle);
		// The slider writes the listener's volume on each pass, so a drag is heard at once, within
		// 0 to 1.
		AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0, 1);
	}
	
	/// <summary>
	/// Two toggles acting as radio buttons; a set is applied only when the choice switches.
	/// </summary>
	protected void DrawHandednessControls()
	{
		GUILayout.Label(LocalText.Get(kHandednessKey), SystemGUI.LocalLabelStyle);
		GUILayout.BeginHorizontal();
		GUILayout.Label(LocalText.Get(kLeftKey), SystemGUI.LocalLabelStyle);
		// Toggle returns true while it is shown on, so the second test keeps the chosen side from
		// reapplying its set on every pass.
		if (GUILayout.Toggle(m_isLeftHandedOption.Value, string.Empty) && !m_isLeftHandedOption.Value)
		{
			OptionManager.Add(m_leftHandedSet, OptionLayer.Profile);
		}
		GUILayout.Label(LocalText.Get(kRightKey), SystemGUI.LocalLabelStyle);
		// While left-handed is true, only a click on this toggle gets through, applying the
		// right-handed set.
		if (GUILayout.Toggle(!m_isLeftHandedOption.Value, string.Empty) && m_isLeftHandedOption.Value)
		{
			OptionManager.Add(m_rightHandedSet, OptionLayer.Profile);
		}
		GUILayout.EndHorizontal();
	}
	
	protected void DrawOkButton()
	{
		if (GUILayout.Button(LocalText.Get(kOkKey), SystemGUI.LocalButtonStyle))
		{
			SystemGUI.PopState();
		}
	}
	
	protected void DrawCopyrightNotice()
	{
		GUILayout.Label(m_copyrightNotice, BusinessLabelLocalized);
	}
	
	protected void DrawVersionInfo()
	{
		GUILayout.Label(LocalText.Get(kVersionKey) + " " + m_version, BusinessLabelLocalized);
	}
}
