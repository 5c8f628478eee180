/*
 * Adds a bonus-content button to a menu and routes its click by profile state. Start registers
 * Button with the menu, which then draws it on each GUI pass. The button is drawn only while the
 * visible option is on, and it counts as unlocked only when both the extra-content state and the
 * unlock option are true. An unlocked click loads a scene. A locked click either pushes a tease
 * state or opens the upsell scene.
 */
using UnityEngine;

public class ExtraContentButton : MonoBehaviour
{
	[Localizable]
	public const string kExtraContentButtonKey = "Bonus Content";

	[SerializeField] protected		SystemGUIMenuSignup	m_menu;
	[SerializeField] protected		string				m_extraContentStartScene;
	[SerializeField] protected		StateBool			m_extraContentAvailableVar;
	[SerializeField] protected		StateBool			m_extraContentStartedVar;
	[SerializeField] protected		StateString			m_profileLocationVar;
	[SerializeField] protected		OptionBool			m_collectorsVisibleOption;
	[SerializeField] protected		OptionBool			m_collectorsUnlockedOption;
	[SerializeField] protected		string				m_teaseState;
	[SerializeField] protected		string				m_lockedButtonStyle;
	[SerializeField] protected		string				m_unlockedButtonStyle;
	
	/// <summary>
	/// Built on the first get and then reused, so MakeSubstituteStyle is not called on every GUI
	/// pass. Changing m_lockedButtonStyle later has no effect.
	/// </summary>
	private GUIStyle LocalLockedButtonStyle
	{
		get
		{
			if (m_localLockedButtonStyle == null)
			{
				m_localLockedButtonStyle = FontManager.MakeSubstituteStyle(m_lockedButtonStyle);
			}
			return m_localLockedButtonStyle;
		}
	}
	
	private GUIStyle m_localLockedButtonStyle;
	
	private GUIStyle LocalUnlockedButtonStyle
	{
		get
		{
			if (m_localUnlockedButtonStyle == null)
			{
				m_localUnlockedButtonStyle = FontManager.MakeSubstituteStyle(m_unlockedButtonStyle);
			}
			return m_localUnlockedButtonStyle;
		}
	}
	
	private GUIStyle m_localUnlockedButtonStyle;
	
	protected virtual void Button()
	{
		if (m_collectorsVisibleOption.Value)
		{
			// For example, available true and unlocked option false gives the locked style, and a
			// click goes to the shop branch.
			bool buttonUnlocked = m_extraContentAvailableVar.Value && m_collectorsUnlockedOption.Value;
			
			if (GUILayout.Button(LocalText.Get(kExtraContentButtonKey), buttonUnlocked ? LocalUnlockedButtonStyle : LocalLockedButtonStyle))
			{
				if (buttonUnlocked)
				{
					// A corrupted profile is sent to validation instead of loading any scene.
					if (ProfileManager.CurrentProfile.Corrupted)
					{
						ProfileManager.EnsureProfilesValid();
					}
					else
					{
						// The state stack is cleared before a scene load, as in the shop branch
						// below.
						SystemGUI.SetStateStack();
						
						//where to resume:
						if( m_extraContentStartedVar.Value )
							SceneLoader.LoadSceneThroughBlack(m_profileLocationVar.Value);
						else
							SceneLoader.LoadSceneThroughBlack(m_extraContentStartScene);
					}
				}
				else
				{
					//The collector's editon is locked
					if( m_collectorsUnlockedOption.Value )
					{
						//We've already purchased the collector's edition.. just tease
						SystemGUI.PushState(m_teaseState);
					}
					else
					{
						// Reached only when the unlock option is false.
						SystemGUI.SetStateStack();
						//Shop
						BFGLib.LogPurchaseMainMenuShown();
						BFGLib.LogPurchasePayWallShown("Main Menu Extra Content");
						// The current node name is passed as both scenes, and the unlock option is
						// handed over with them.
						UpsellScreen.Configure(Node.CurrentNode.NodeName, Node.CurrentNode.NodeName, m_collectorsUnlockedOption);
						SceneLoader.LoadSceneThroughWhite(UpsellScreen.SceneName);
					}
				}
			}
		}
	}
	protected void Start()
	{
		m_menu.menu.AddButton(Button, m_menu.drawOrder);
	}
}
