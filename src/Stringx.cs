/// <summary>
/// String helpers.
/// </summary>
public static class Stringx
{
	/// <summary>
	/// Turns the escapes typed into data files, \n and \t, into the characters.
	/// </summary>
	public static string InterpretEscapeStrings(this string s)
	{
		if (s == null)
		{
			return s;
		}
		return s.Replace("\\n", "\n").Replace("\\t", "\t");
	}
}
