using UnityEngine;

/// <summary>
/// A text of the game's GUI drawn in OnGUI, in the current language, while Visible.
/// </summary>
[AddComponentMenu("GUI/OnGUI Text")]
public class OnGUIText : MonoBehaviour
{
	[SerializeField] protected TaggedText m_text;
	[SerializeField] protected Rect m_position;
	[SerializeField] protected string m_style = "label";
	
	public bool Visible { get; set; }
	
	protected void OnGUI()
	{
		if (Visible)
		{
			GUI.matrix = Screenx.AdjustedMatrix;
			GUI.Label(m_position, LocalText.Get(m_text.text), FontManager.MakeSubstituteStyle(m_style));
		}
	}
}
