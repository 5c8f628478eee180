using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One player's save: a folder under Application.persistentDataPath with a file for each registered
/// IProfileData. Data is registered once for all profiles; a later registration with the same
/// FileName takes the place of the earlier one.
/// </summary>
public class UserProfile
{
	private static Dictionary<string, IProfileData> s_data = new Dictionary<string, IProfileData>();
	
	public static void RegisterData(IProfileData data)
	{
		s_data[data.FileName] = data;
	}
	
	public string Name { get; private set; }
	
	/// <summary>
	/// Set when a load threw, so the saved data could not be trusted.
	/// </summary>
	public bool Corrupted { get; set; }
	
	public string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, Name); }
	}
	
	public UserProfile(string name)
	{
		Name = name;
	}
	
	public void Save()
	{
		Directory.CreateDirectory(Folder);
		foreach (IProfileData data in s_data.Values)
		{
			File.WriteAllLines(Path.Combine(Folder, data.FileName), data.SaveToStrings());
		}
	}
	
	/// <summary>
	/// Hands each data the lines of its file, or none when there is no file yet (first play).
	/// </summary>
	public void Load()
	{
		try
		{
			foreach (IProfileData data in s_data.Values)
			{
				string path = Path.Combine(Folder, data.FileName);
				data.LoadFromStrings(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Profile " + Name + " could not be loaded: " + e.Message);
			Corrupted = true;
		}
	}
	
	/// <summary>
	/// Starts the profile as on first play and saves it over what was there.
	/// </summary>
	public void StartAfresh()
	{
		foreach (IProfileData data in s_data.Values)
		{
			data.LoadFromStrings(new string[0]);
		}
		Corrupted = false;
		Save();
	}
}
