using UnityEngine;

public class SettingsDifficultyMenu : SettingsMenu
{
	[Localizable]
	public const string kDifficultyKey = "Difficulty";
	[Localizable]
	public const string kCasualKey = "Casual";
	[Localizable]
	public const string kExpertKey = "Expert";

	[SerializeField] protected OptionBool m_isExpertOption;
	[SerializeField] protected OptionSet m_casualSet;
	[SerializeField] protected OptionSet m_expertSet;
	
	
	protected  void DrawDifficultyControls()
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(LocalText.Get(kDifficultyKey), SystemGUI.LocalLabelStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		//difficulty radio buttons
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(LocalText.Get(kCasualKey), SystemGUI.LocalLabelStyle);
		// The casual toggle is shown checked when expert is off. It returns true while checked or
		// when clicked, so the inner test applies the casual set only on a real switch. For
		// example, with expert on, a click returns true and adds m_casualSet.
		if( GUILayout.Toggle(!m_isExpertOption.Value, string.Empty) )
		{
			if( m_isExpertOption.Value )
			{
				OptionManager.Add(m_casualSet, OptionLayer.Profile);
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.Label(LocalText.Get(kExpertKey), SystemGUI.LocalLabelStyle);
		// The mirror case: the expert set is added only when expert is currently off. Clicking an
		// already checked toggle returns false, so neither choice can be cleared.
		if( GUILayout.Toggle(m_isExpertOption.Value, string.Empty) )
		{
			if( !m_isExpertOption.Value )
			{
				OptionManager.Add(m_expertSet, OptionLayer.Profile);
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
	}
	
	public override void DrawGUI()
	{

		// The style is rebuilt on every DrawGUI call.
		BusinessLabelLocalized = FontManager.MakeSubstituteStyle("BusinessLabel");
		
		SystemGUI.StartFlexibleCenteredBox(m_width);

		//text of the year
		GUILayout.Label(LocalText.Get(kOptionsKey), SystemGUI.LocalLabelStyle);

		GUILayout.Space(35);

		DrawVolumeControls();

		GUILayout.Space(20);

		DrawHandednessControls();
		
		DrawDifficultyControls();

		GUILayout.Space(35);
        
		DrawOkButton();
		DrawCopyrightNotice();

		GUILayout.EndVertical();

		DrawVersionInfo();	

		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}
}
