/// <summary>
/// Locks out the player's input while a skippable sequence plays. Sequences nest: the lockout is
/// active while more have been added than subtracted.
/// </summary>
public static class SkippableLockout
{
	private static int s_count;
	
	public static bool Active
	{
		get { return s_count > 0; }
	}
	
	public static void Add()
	{
		s_count++;
	}
	
	public static void Subtract()
	{
		s_count--;
	}
}
