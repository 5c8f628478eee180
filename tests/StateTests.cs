/*
 * Tests StateManager: lookup, change notification, batching, reset, saving to and loading from
 * string arrays and profile files, setters and checkers, and item quantities derived from
 * variables. Each test first registers the four variables through States, and the asserts expect
 * AllVars and GetStateArray to list them in that order. A CountingListener subscribed to variables
 * exposes a Count of the notifications it received.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StateTests : GameTest
{
	StateBool m_door = Asset<StateBool>("DoorOpen");
	StateBool m_key = Asset<StateBool>("HasKey");
	StateInt m_seed = Asset<StateInt>("HOSeed");
	StateString m_location = Asset<StateString>("Location");

	[Fact]
	public void VariablesAreFoundInAnyCaseAndNotifyEachSubscriberOnce()
	{
		States(m_door, m_seed, m_key, m_location);
		// Lookup ignores case, and an unknown name gives null.
		Assert.Same(m_key, StateManager.FindVariable("HASKEY"));
		Assert.Same(m_location, StateManager.FindVariable("location"));
		Assert.Null(StateManager.FindVariable("Nothing"));
		Assert.Equal(new StateVariable[] { m_door, m_seed, m_key, m_location }, StateManager.AllVars());

		CountingListener listener = new CountingListener();
		// Count 1 shows both rules: a duplicate subscription is ignored and setting an unchanged
		// value notifies nothing.
		StateManager.Subscribe(m_door, listener);
		StateManager.Subscribe(m_door, listener);
		m_door.Value = true;
		m_door.Value = true;
		Assert.Equal(1, listener.Count);

		// After unsubscribing, a real change is not counted.
		StateManager.Unsubscribe(m_door, listener);
		m_door.Value = false;
		Assert.Equal(1, listener.Count);
	}

	[Fact]
	public void BatchesAndResetsTellEachListenerOnceAtTheEnd()
	{
		States(m_door, m_seed, m_key, m_location);
		CountingListener listener = new CountingListener();
		StateManager.Subscribe(m_door, listener);
		StateManager.Subscribe(m_key, listener);

		// Changes on two subscribed variables during a batch notify nothing until EndBatching,
		// which notifies the shared listener just once.
		StateManager.StartBatching();
		m_door.Value = true;
		m_key.Value = true;
		Assert.Equal(0, listener.Count);
		StateManager.EndBatching();
		Assert.Equal(1, listener.Count);

		m_location.Value = "Hall";
		// The reset adds one more notification (2), clears the bools to false and empties the
		// string.
		StateManager.ResetState();
		Assert.Equal(2, listener.Count);
		Assert.False(m_door.Value || m_key.Value);
		Assert.Equal(string.Empty, m_location.Value);
	}

	[Fact]
	public void StateArrayRoundTripsAndAnEmptyLoadSeedsTheProfile()
	{
		States(m_door, m_seed, m_key, m_location);
		m_door.Value = true;
		m_seed.Value = 17;
		m_location.Value = "Hall";
		string[] saved = StateManager.GetStateArray();
		// One line per variable, with the name, a tab and the value as text.
		Assert.Equal(new[] { "DoorOpen\tTrue", "HOSeed\t17", "HasKey\tFalse", "Location\tHall" }, saved);

		StateManager.ResetState();
		StateManager.LoadStateArray(saved);
		Assert.True(m_door.Value);
		Assert.Equal(17, StateManager.HOSeed());
		Assert.Equal("Hall", StateManager.CurrentLocationVar().Value);

		// A line without a tab warns that it lacks a value, an unknown name warns that it was not
		// found, and every registered variable absent from the array warns that it was not set.
		StateManager.LoadStateArray(new[] { "HasKey", "Ghost\tTrue" });
		Assert.True(Logged("Warning: HasKey lacks a value"));
		Assert.True(Logged("Warning: The state variable Ghost was not found"));
		Assert.True(Logged("Warning: The state variable DoorOpen was not set on load"));

		// The seed is cleared first, so a nonzero seed after an empty load shows a fresh one was
		// picked.
		m_seed.Value = 0;
		StateManager.LoadStateArray(new string[0]);
		Assert.NotEqual(0, m_seed.Value);
	}

	[Fact]
	public void ProfileSavesVarsOnLevelLoadAndReadsThemBack()
	{
		States(m_door, m_seed, m_key, m_location);
		new GameObject("Profiles", typeof(ProfileManager));
		Player.Frame();
		// The profile manager's first frame leaves a nonzero seed, and a level load writes the
		// vars under persistentDataPath/Player.
		int seed = m_seed.Value;
		Assert.NotEqual(0, seed);

		m_door.Value = true;
		Application.LoadLevel("Hall");
		Player.Frame();
		string file = Path.Combine(Application.persistentDataPath, "Player", "vars");
		Assert.Contains("DoorOpen\tTrue", File.ReadAllLines(file));

		StateManager.ResetState();
		ProfileManager.CurrentProfile.Load();
		Assert.True(m_door.Value);
		Assert.Equal(seed, m_seed.Value);
		Assert.False(ProfileManager.CurrentProfile.Corrupted);
	}

	[Fact]
	public void UnreadableProfileIsCorruptedUntilStartedAfresh()
	{
		States(m_door, m_seed, m_key, m_location);
		string folder = Path.Combine(Application.persistentDataPath, "Player");
		Directory.CreateDirectory(folder);
		// A bool value that cannot be parsed marks the profile corrupted, yet loading ends and
		// notifications keep flowing.
		File.WriteAllLines(Path.Combine(folder, "vars"), new[] { "DoorOpen\tmaybe" });
		new GameObject("Profiles", typeof(ProfileManager));
		Player.Frame();
		Assert.True(ProfileManager.CurrentProfile.Corrupted);
		Assert.False(StateManager.Loading);
		CountingListener listener = new CountingListener();
		StateManager.Subscribe(m_key, listener);
		m_key.Value = true;
		Assert.Equal(1, listener.Count);

		// Starting afresh clears the corruption without nested batching and rewrites the file with
		// the defaults, so DoorOpen is False.
		ProfileManager.EnsureProfilesValid();
		Assert.False(ProfileManager.CurrentProfile.Corrupted);
		Assert.False(Logged("Cannot nest batches"));
		Assert.Contains("DoorOpen\tFalse", File.ReadAllLines(Path.Combine(folder, "vars")));
	}

	[Fact]
	public void SettersAndCheckersFollowTheirModes()
	{
		States(m_door, m_seed, m_key, m_location);
		// A default bool setter sets true, and SetFalse sets false.
		StateVariableSetter setBool = new StateVariableSetter(m_door);
		setBool.Go();
		Assert.True(new StateVariableChecker(m_door).Check());
		setBool.m_boolMode = SetBoolMode.SetFalse;
		setBool.Go();
		Assert.False(new StateVariableChecker(m_door).Check());

		StateVariableSetter setInt = new StateVariableSetter(m_seed);
		// Two default int calls leave the seed at 2. The checker compares for equality with 3, and
		// a checker built with no variable returns false.
		setInt.Go();
		setInt.Go();
		Assert.Equal(2, m_seed.Value);
		Assert.False(new StateVariableChecker(m_seed, 3).Check());
		setInt.m_intMode = SetIntMode.Set;
		setInt.m_newIntValue = 3;
		setInt.Go();
		Assert.True(new StateVariableChecker(m_seed, 3).Check());

		StateVariableSetter setString = new StateVariableSetter(m_location);
		setString.m_newStringValue = "Hall";
		setString.Go();
		Assert.Equal("Hall", m_location.Value);
		Assert.False(new StateVariableChecker().Check());
	}

	[Fact]
	public void ItemQuantitiesFollowTheirVariables()
	{
		States(m_door, m_seed, m_key, m_location);
		InventoryItem key = Asset<InventoryItem>("Key", "m_enablers", new[] { m_key, m_door }, "m_disablers", new[] { m_door }, "m_seekers", new[] { m_door }, "m_intEnablers", new[] { m_seed });
		InventoryItem lamp = Asset<InventoryItem>("Lamp");
		m_key.Value = true;
		m_seed.Value = 2;
		// Quantity 3 is 1 from the true HasKey enabler plus 2 from the seed. Opening the door adds
		// its enabler and subtracts its disabler, leaving 3.
		Assert.Equal(3, key.Quantity);
		Assert.Equal(0, key.Seeking);
		m_door.Value = true;
		Assert.Equal(3, key.Quantity);
		Assert.Equal(0, key.Seeking);
		// The asserts expect an effect of 1 for the door and the seed, and 0 for an unrelated
		// variable.
		Assert.Equal(1, key.VarQuantityEffect(m_door));
		Assert.Equal(1, key.VarQuantityEffect(m_seed));
		Assert.Equal(0, key.VarQuantityEffect(m_location));

		m_key.Value = false;
		m_seed.Value = -5;
		// With HasKey false the sum is 1 - 1 - 5 = -5. That value is logged and the quantity reads
		// 0.
		Assert.Equal(0, key.Quantity);
		Assert.True(Logged("player should have -5 of them"));

		Player.Register("InventoryItemBundles/bundle0", Asset<InventoryItemBundle>("b0", "m_items", new[] { lamp }));
		Player.Register("InventoryItemBundles/bundle1", Asset<InventoryItemBundle>("b1", "m_items", new[] { key, lamp }));
		InventoryItemList list = Asset<InventoryItemList>("Items", "m_numBundles", 2);
		// Bundles are read by index from bundle0 to bundle1 and joined in order, and duplicate
		// items are kept.
		Assert.Equal(new[] { lamp, key, lamp }, list.GetItems());
	}
}
