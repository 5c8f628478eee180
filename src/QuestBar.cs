using UnityEngine;

/// <summary>
/// The quest text of each state of the MetaState above it; CurrentText is the current state's.
/// </summary>
[AddComponentMenu("GUI/Quest Bar")]
public class QuestBar : MonoBehaviour, IMetaStateControlled
{
	[SerializeField] protected LinkedTaggedText[] m_texts = new LinkedTaggedText[0];
	
	protected static QuestBar s_instance;
	
	/// <summary>
	/// The current state's quest text, or null when there is none.
	/// </summary>
	public static TaggedText CurrentText
	{
		get
		{
			if (!s_instance)
			{
				return null;
			}
			TaggedText text = s_instance.m_texts[MetaState.FindController(s_instance.transform).State].text;
			return text != null && !string.IsNullOrEmpty(text.text) ? text : null;
		}
	}
	
	protected void Awake()
	{
		s_instance = this;
	}
	
	public void OnMetaStateChange()
	{
	}
	
	public void SyncToMetaState()
	{
		MetaState.FindController(transform).StandardSync(this, ref m_texts);
	}
}
