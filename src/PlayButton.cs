using UnityEngine;

/// <summary>
/// Menu button that starts the game where the profile left off, or at the start scene.
/// </summary>
public class PlayButton : MonoBehaviour
{
	[Localizable]
	public const string kPlayKey = "Play";
	
	[SerializeField] protected	SystemGUIMenuSignup	m_menu;
	[SerializeField] protected	string				m_startScene;
	[SerializeField] protected	StateString			m_profileLocationVar;
	
	protected void Button()
	{
		if (GUILayout.Button(LocalText.Get(kPlayKey), SystemGUI.LocalButtonStyle))
		{
			StartGame();
		}
	}
	
	protected virtual void StartGame()
	{
		SystemGUI.SetStateStack();
		SceneLoader.LoadSceneThroughBlack(m_profileLocationVar.Value != string.Empty ? m_profileLocationVar.Value : m_startScene);
	}
	
	protected void Start()
	{
		m_menu.menu.AddButton(Button, m_menu.drawOrder);
	}
}
