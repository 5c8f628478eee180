using UnityEngine;

/// <summary>
/// Options with the values this set gives them, applied together at a layer by OptionManager.
/// </summary>
public class OptionSet : ScriptableObject
{
	public OptionBool[] m_options = new OptionBool[0];
	public bool[] m_values = new bool[0];
}
