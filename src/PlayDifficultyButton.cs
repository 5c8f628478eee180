using UnityEngine;

//custom version of PlayButton that handles logic checking if we need to send the player to DifficultyScreen first
public class PlayDifficultyButton : PlayButton 
{
	[SerializeField] private	OptionChecker	m_contentUnLockOption;
	[SerializeField] private	StateBool		m_contentLockBool;	

	[SerializeField] protected	string			m_extraContentStartScene;
	[SerializeField] protected	StateBool		m_extraContentStartedVar;
	[SerializeField] protected	StateBool		m_normalContentCompleteVar;
	
	[SerializeField] protected	OptionBool		m_extraContentVisibleOption;
	[SerializeField] protected	OptionBool		m_extraContentUnlockedOption;
	
	/// <summary>
	/// Decision order matters: a new profile always goes to difficulty choice first, before any
	/// extra-content check.
	/// </summary>
	protected override void StartGame()
	{
		string profileLocation = m_profileLocationVar.Value;
		
		// An empty saved location means the profile has never been played.
		if (profileLocation == string.Empty)
		{
			DifficultyScreen.StartScene = m_startScene;
			SystemGUI.SetStateStack("difficulty");
		} 
		else if( m_extraContentVisibleOption.Value && !m_extraContentUnlockedOption.Value && m_normalContentCompleteVar.Value )
		{
			SystemGUI.SetStateStack();
			UpsellScreen.Configure(m_extraContentStartScene, Node.CurrentNode.NodeName, m_extraContentUnlockedOption);
			SceneLoader.LoadSceneThroughWhite(UpsellScreen.SceneName);
		}
		//Special Case, will load the Extra Content from the Menu, only when ExtraContent is Visible/Unlocked
		//AND we've already beaten the normal game AND we've never started the Extra Content yet...
		else if( m_extraContentVisibleOption.Value && m_extraContentUnlockedOption.Value && m_normalContentCompleteVar.Value && !m_extraContentStartedVar.Value  )
		{
			SystemGUI.SetStateStack();
			SceneLoader.LoadSceneThroughBlack(m_extraContentStartScene);
		}
		else
		{
			SystemGUI.SetStateStack();
			// The lock check is optional and is skipped unless both fields are assigned.
			if( m_contentUnLockOption != null && m_contentLockBool != null )
			{
				if( !m_contentUnLockOption.Check() && m_contentLockBool.Value )
				{
					// Locked content switches to the "unavailableContent" state instead of
					// loading, which is why the method returns early.
					SystemGUI.SetStateStack("unavailableContent");
					return;
				}
			}
			SceneLoader.LoadSceneThroughBlack(profileLocation);
		}
	}
}
