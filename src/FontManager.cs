using UnityEngine;

/// <summary>
/// Substitutes fonts for languages that the game's fonts cannot show: for each entry, the
/// substitute of that language for that font.
/// </summary>
public class FontManager : MonoBehaviour
{
	[SerializeField] protected string[] m_languages = new string[0];
	[SerializeField] protected Font[] m_fonts = new Font[0];
	[SerializeField] protected Font[] m_substituteFonts = new Font[0];
	
	protected static FontManager s_instance;
	
	protected void Awake()
	{
		s_instance = this;
	}
	
	/// <summary>
	/// The current language's substitute for the font, else the font itself.
	/// </summary>
	public static Font GetSubstituteFont(Font font)
	{
		if (s_instance)
		{
			for (int i = 0; i < s_instance.m_languages.Length; i++)
			{
				if (s_instance.m_languages[i] == LocalText.CurrentLanguage && s_instance.m_fonts[i] == font)
				{
					return s_instance.m_substituteFonts[i];
				}
			}
		}
		return font;
	}
	
	/// <summary>
	/// A copy of the current skin's style of that name, in the substitute font.
	/// </summary>
	public static GUIStyle MakeSubstituteStyle(string styleName)
	{
		GUIStyle style = new GUIStyle(GUI.skin.GetStyle(styleName));
		style.font = GetSubstituteFont(style.font);
		return style;
	}
}
