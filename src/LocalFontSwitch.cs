using UnityEngine;

public class LocalFontSwitch : MonoBehaviour
{
	public string[] m_language;
	public Font[] m_fontSub;

	// Use this for initialization
	private void Start()
	{
		// Check that localization is on
		if(LocalizationSettings.Mode == LocalizationMode.On)
		{
			//Then search the local languages for a match to the current language.
			for(int i = 0; i < m_language.Length; i++)
			{
				// Every match is applied in order, so the last matching language entry wins.
				// m_fontSub must be at least as long as m_language.
				if(LocalText.CurrentLanguage == m_language[i])
				{
					//And if one is found, then set the subbed font and its material
					GetComponent<TextMesh>().font = m_fontSub[i];
					GetComponent<MeshRenderer>().material = m_fontSub[i].material;
				}
			}
		}
	}
}
