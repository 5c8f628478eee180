using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the values the option layers set, one "name(tab)value" line an option when saved. The
/// Profile layer is saved with the profile; the Global layer, where purchases unlock, is kept for
/// every profile in a file of its own, read on waking and written whenever a Global value is set.
/// </summary>
[AddComponentMenu("")]
public class OptionManager : MonoBehaviour, IProfileData
{
	protected static OptionManager s_instance;
	
	private Dictionary<string, bool>[] m_layers = { new Dictionary<string, bool>(), new Dictionary<string, bool>() };
	
	public string FileName { get { return "options"; } }
	
	private static string GlobalFile
	{
		get { return Path.Combine(Application.persistentDataPath, "global_options"); }
	}
	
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
		if (layer == OptionLayer.Global)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(GlobalFile, s_instance.LayerLines(OptionLayer.Global));
		}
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
		if (File.Exists(GlobalFile))
		{
			LoadLayer(OptionLayer.Global, File.ReadAllLines(GlobalFile));
		}
	}
	
	private string[] LayerLines(OptionLayer layer)
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, bool> option in m_layers[(int)layer])
		{
			lines.Add(option.Key + "\t" + option.Value);
		}
		return lines.ToArray();
	}
	
	private void LoadLayer(OptionLayer layer, string[] strings)
	{
		m_layers[(int)layer].Clear();
		foreach (string line in strings)
		{
			string[] data = line.Split('\t');
			m_layers[(int)layer][data[0]] = bool.Parse(data[1]);
		}
	}
	
	public string[] SaveToStrings()
	{
		return LayerLines(OptionLayer.Profile);
	}
	
	public void LoadFromStrings(string[] strings)
	{
		LoadLayer(OptionLayer.Profile, strings);
	}
}
