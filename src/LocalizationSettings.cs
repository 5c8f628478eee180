/// <summary>
/// The game's localization settings.
/// </summary>
public static class LocalizationSettings
{
	private static LocalizationMode s_mode = LocalizationMode.On;
	
	public static LocalizationMode Mode
	{
		get { return s_mode; }
		set { s_mode = value; }
	}
}
