using UnityEngine;

/// <summary>
/// Keeps the current profile across levels: loads it when it starts, and saves it when a level
/// loads and when the application quits.
/// </summary>
[AddComponentMenu("")]
public class ProfileManager : MonoBehaviour
{
	[SerializeField] protected string m_profileName = "Player";
	
	public static UserProfile CurrentProfile { get; private set; }
	
	/// <summary>
	/// A corrupted current profile is started afresh and saved, which clears Corrupted.
	/// </summary>
	public static void EnsureProfilesValid()
	{
		if (CurrentProfile.Corrupted)
		{
			CurrentProfile.StartAfresh();
		}
	}
	
	protected void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	protected void Start()
	{
		CurrentProfile = new UserProfile(m_profileName);
		CurrentProfile.Load();
	}
	
	protected void OnLevelWasLoaded()
	{
		CurrentProfile.Save();
	}
	
	protected void OnApplicationQuit()
	{
		CurrentProfile.Save();
	}
}
