using System;

/// <summary>
/// Checks whether an option is on.
/// </summary>
[Serializable]
public class OptionChecker
{
	public OptionBool m_option;
	
	public bool Check()
	{
		return m_option != null && m_option.Value;
	}
}
