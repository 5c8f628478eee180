/// <summary>
/// Where an option's value is set: for the whole game, or for the current profile. Profile wins.
/// </summary>
public enum OptionLayer
{
	Global,
	Profile
}
