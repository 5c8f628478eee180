using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the values the option layers set. The Profile layer is saved with the profile, one
/// "name(tab)value" line an option.
/// </summary>
[AddComponentMenu("")]
public class OptionManager : MonoBehaviour, IProfileData
{
	protected static OptionManager s_instance;
	
	private Dictionary<string, bool>[] m_layers = { new Dictionary<string, bool>(), new Dictionary<string, bool>() };
	
	public string FileName { get { return "options"; } }
	
	/// <summary>
	/// Sets each option of the set to the set's value for it, at that layer.
	/// </summary>
	public static void Add(OptionSet set, OptionLayer layer)
	{
		for (int i = 0; i < set.m_options.Length; i++)
		{
			Set(set.m_options[i], set.m_values[i], layer);
		}
	}
	
	public static void Set(OptionBool option, bool value, OptionLayer layer)
	{
		s_instance.m_layers[(int)layer][option.name] = value;
	}
	
	/// <summary>
	/// The value of the highest layer that sets the option; false when none does.
	/// </summary>
	public static bool TryGetValue(OptionBool option, out bool value)
	{
		value = false;
		if (!s_instance)
		{
			return false;
		}
		for (int layer = s_instance.m_layers.Length - 1; layer >= 0; layer--)
		{
			if (s_instance.m_layers[layer].TryGetValue(option.name, out value))
			{
				return true;
			}
		}
		return false;
	}
	
	protected void Awake()
	{
		s_instance = this;
		UserProfile.RegisterData(this);
	}
	
	public string[] SaveToStrings()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, bool> option in m_layers[(int)OptionLayer.Profile])
		{
			lines.Add(option.Key + "\t" + option.Value);
		}
		return lines.ToArray();
	}
	
	public void LoadFromStrings(string[] strings)
	{
		m_layers[(int)OptionLayer.Profile].Clear();
		foreach (string line in strings)
		{
			string[] data = line.Split('\t');
			m_layers[(int)OptionLayer.Profile][data[0]] = bool.Parse(data[1]);
		}
	}
}
