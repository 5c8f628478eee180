using UnityEngine;

/// <summary>
/// An on/off option: its value is the one the highest option layer sets, else its default.
/// </summary>
public class OptionBool : ScriptableObject
{
	[SerializeField] protected bool m_default;
	
	public bool Value
	{
		get
		{
			bool value;
			return OptionManager.TryGetValue(this, out value) ? value : m_default;
		}
	}
}
