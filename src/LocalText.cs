using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts. The keys are the English texts; each language has a table in Resources at
/// Localization/(language), a TextAsset of "key(tab)text" lines.
/// </summary>
public static class LocalText
{
	public const string kTablePath = "Localization/";
	
	private static string s_currentLanguage = "English";
	private static TextAsset s_tableAsset;
	private static Dictionary<string, string> s_table;
	
	public static string CurrentLanguage
	{
		get { return s_currentLanguage; }
		set { s_currentLanguage = value; }
	}
	
	/// <summary>
	/// The text for key in the current language, else the key itself; the key when localization
	/// is off.
	/// </summary>
	public static string Get(string key)
	{
		if (LocalizationSettings.Mode == LocalizationMode.Off || key == null)
		{
			return key;
		}
		
		TextAsset tableAsset = Resources.Load(kTablePath + s_currentLanguage, typeof(TextAsset)) as TextAsset;
		if (tableAsset == null)
		{
			return key;
		}
		if (!ReferenceEquals(tableAsset, s_tableAsset))
		{
			s_tableAsset = tableAsset;
			s_table = new Dictionary<string, string>();
			foreach (string line in tableAsset.text.Split('\n'))
			{
				string[] parts = line.TrimEnd('\r').Split('\t');
				if (parts.Length > 1)
				{
					s_table[parts[0].InterpretEscapeStrings()] = parts[1].InterpretEscapeStrings();
				}
			}
		}
		
		string text;
		return s_table.TryGetValue(key, out text) ? text : key;
	}
}
