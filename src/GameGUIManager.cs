/// <summary>
/// Whether the in-game GUI shows, and whether it takes input: while it shows, no lockout plays and
/// no menu is open.
/// </summary>
public static class GameGUIManager
{
	private static bool s_visible = true;
	
	public static bool Visible
	{
		get { return s_visible; }
		set { s_visible = value; }
	}
	
	public static bool Interactive
	{
		get
		{
			string mode = SystemGUI.GetCurrentMode();
			return Visible && !SkippableLockout.Active && (mode == null || mode == "ingame");
		}
	}
}
