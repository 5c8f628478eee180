using UnityEngine;

/// <summary>
/// Exit button that opens a confirmation state instead of quitting directly.
/// </summary>
public class QuitWithConfirmButton : MonoBehaviour
{
	[Localizable]
	public const string kExitKey = "Exit";
	
	[SerializeField] protected SystemGUIMenuSignup	m_menu;

	[SerializeField]
	//Note this used to use Play_YesNo screen, but that one had Play functionality in it..
	protected string m_confirmQuitState;
	
	/// <summary>
	/// Only draws and reacts while registered with a menu, which Start does.
	/// </summary>
	protected void Button()															// Button function gets called inside of OnGUI function
	{
		if (GUILayout.Button(LocalText.Get(kExitKey), SystemGUI.LocalButtonStyle))		
		{
			// leave our sub-menu
			SystemGUI.PushState(m_confirmQuitState);
		}
	}
	
	protected void Start()
	{
		m_menu.menu.AddButton(Button, m_menu.drawOrder);
	}
}
