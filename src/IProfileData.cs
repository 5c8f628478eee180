/// <summary>
/// Data that every profile saves, in a file of its own named FileName, one string a line.
/// </summary>
public interface IProfileData
{
	string FileName { get; }
	string[] SaveToStrings();
	void LoadFromStrings(string[] strings);
}
