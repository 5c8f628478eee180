using UnityEngine;

/// <summary>
/// A piece of the in-game GUI: its renderer and its OnGUI text show while the GUI is visible.
/// </summary>
[AddComponentMenu("GUI/Game GUI Item")]
public class GameGUIItem : MonoBehaviour
{
	[SerializeField] protected Renderer m_renderer;
	[SerializeField] protected OnGUIText m_onGUIText;
	
	protected virtual void Update()
	{
		if (m_renderer)
		{
			m_renderer.enabled = GameGUIManager.Visible;
		}
		if (m_onGUIText)
		{
			m_onGUIText.Visible = GameGUIManager.Visible;
		}
	}
}
