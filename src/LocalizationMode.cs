/// <summary>
/// Whether texts are looked up in the current language's table.
/// </summary>
public enum LocalizationMode
{
	Off,
	On
}
