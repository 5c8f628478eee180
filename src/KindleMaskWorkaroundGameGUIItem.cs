/// <summary>
/// Sets renderer visibility from GameGUIManager.Visible and hides the on-GUI text while the
/// fullscreen fader shows.
/// </summary>
public class KindleMaskWorkaroundGameGUIItem : GameGUIItem
{
	protected override void Update()
	{
		if(m_renderer && m_renderer.enabled != GameGUIManager.Visible)
			m_renderer.enabled = GameGUIManager.Visible;
		if(m_onGUIText)
			m_onGUIText.Visible = GameGUIManager.Visible && !FullscreenFader.Visible;
	}
}
