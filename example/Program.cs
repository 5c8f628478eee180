/*
 * Builds a minimal game in code and runs it: state variable assets are bundled and registered
 * along with a localization table, a managers object is activated, and one frame runs.
 * ChallengeGraph then parses the quest text, and the current challenge is printed twice, before
 * and after the key and location variables change. Loading Hall and running another frame leaves a
 * vars file in the current profile's folder, which is printed last.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the host's part for one small scene: registers the state variables and the quest graph as
/// resources, starts the state and profile managers, plays a little, and prints what the game did.
/// </summary>
public static class Program
{
	static T Asset<T>(string name) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		return asset;
	}

	public static void Main()
	{
		// A temp folder named after the process ID keeps each run's profiles apart from those of
		// other runs.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-profiles-" + Environment.ProcessId);
		StateBool hasKey = Asset<StateBool>("HasKey");
		StateBool doorOpen = Asset<StateBool>("DoorOpen");
		StateInt seed = Asset<StateInt>("HOSeed");
		StateString location = Asset<StateString>("Location");

		StateVariableBundle bundle = Asset<StateVariableBundle>("bundle0");
		Player.Set(bundle, "m_vars", new StateVariable[] { hasKey, doorOpen, seed, location });
		StateVariableBundler bundler = Asset<StateVariableBundler>("StateVariableBundler");
		Player.Set(bundler, "m_numBundles", 1);
		Player.Register("StateVarBundles/bundle0", bundle);
		Player.Register("StateVarBundles/StateVariableBundler", bundler);
		Player.Register("Localization/English", new TextAsset("Find the key\tFind the brass key under the mat"));

		GameObject managers = new GameObject("Managers");
		// The object stays inactive while components are added and their fields set, so they wake
		// only on SetActive(true) below, with those fields already in place.
		managers.SetActive(false);
		StateManager stateManager = managers.AddComponent<StateManager>();
		Player.Set(stateManager, "m_profileHOSeedVar", seed);
		Player.Set(stateManager, "m_profileLocationVar", location);
		managers.AddComponent<ProfileManager>();
		managers.SetActive(true);
		Player.Frame();

		ChallengeGraph.Initialize(new TextAsset("begin\tKey\nc\tHasKey\nl\tHall\nt\tFind the key\nend\nbegin\tDoor\nr\tKey\nc\tDoorOpen\nl\tHall\nt\tOpen the door\nend\n"));
		Console.WriteLine("Challenge: " + ChallengeGraph.GetChallenge().Name + ": " + ChallengeGraph.GetChallenge().Task);
		hasKey.Value = true;
		location.Value = "Hall";
		Console.WriteLine("Challenge: " + ChallengeGraph.GetChallenge("Hall").Name + ": " + ChallengeGraph.GetChallenge("Hall").Task);

		Application.LoadLevel("Hall");
		Player.Frame();
		Console.WriteLine("Saved " + Path.Combine(ProfileManager.CurrentProfile.Folder, "vars") + ":");
		foreach (string line in File.ReadAllLines(Path.Combine(ProfileManager.CurrentProfile.Folder, "vars")))
		{
			Console.WriteLine("  " + line.Replace('\t', '='));
		}
	}
}
