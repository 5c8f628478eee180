/*
 * Shows the bonus-content teaser in the "ce_tease" mode. The text is chosen by whether the unlock
 * option is already set. The back button and escape both pop the GUI state.
 */
using UnityEngine;

public class ExtraContentTeaserScreen : SystemGUIModule
{
	[Localizable]
	public const string kTeaserHaveCEKey =
		"Complete the main game to unlock the exclusive bonus content!\n\n" +
		"- Recover the stolen artifacts\n" +
		"- Unlock the Museum and restore it to its former glory\n" +
		"- Uncover the truth about Brina and the Werewolf in the mysterious land beyond the Museum...";
	
	[Localizable]
	public const string kTeaserBuyCEKey =
		"Upgrade to the Collector's Edition and complete the main game to unlock the exclusive bonus content!\n\n" +
		"- Recover the stolen artifacts\n" +
		"- Unlock the Museum and restore it to its former glory\n" +
		"- Uncover the truth about Brina and the Werewolf in the mysterious land beyond the Museum...";
	
	[SerializeField] protected	float		m_drawWidth;
	[SerializeField] protected	OptionBool	m_collectorsUnlockedOption;
	[SerializeField] protected	TaggedText	m_backButtonText;
	
	/// <summary>
	/// A new array is built on each call.
	/// </summary>
	public override string[] ActiveModes { get { return new string[] { "ce_tease" }; } }
	
	public override void DrawGUI()
	{
		// This box is opened here and must be closed by the EndFlexibleCenteredBox call below on
		// the same pass.
		SystemGUI.StartFlexibleCenteredBox(m_drawWidth);
		
		//text of the year
		if (m_collectorsUnlockedOption.Value)
			GUILayout.Label(LocalText.Get(kTeaserHaveCEKey), SystemGUI.LocalLabelStyle);
		else
			GUILayout.Label(LocalText.Get(kTeaserBuyCEKey), SystemGUI.LocalLabelStyle);
		
		// The button's label comes from serialized tagged text rather than a constant key.
		if (GUILayout.Button(LocalText.Get(m_backButtonText.text), SystemGUI.LocalButtonStyle))
		{
			SystemGUI.PopState();
		}

		SystemGUI.EndFlexibleCenteredBox();
	}
	
	/// <summary>
	/// Escape behaves the same as the back button.
	/// </summary>
	public override void HandleEscape()
	{
		SystemGUI.PopState();
	}
}
