/*
 * Tests how the item manager ranks status claims and how click launchers feed item availability,
 * in scenes built from scratch. The constructor hooks both static manager events into two
 * dictionaries that keep only the latest status per item, so every assertion reads the most recent
 * broadcast. The first test layers two users under a state-driven override. The second wires a
 * meta state to launchers with per-state queues and checks quantities, availability around a
 * closeup, and queue reordering when the state IDs change.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemStatusTests : GameTest
{
	/// <summary>An item user driven by the test, as a scene's own users drive themselves.</summary>
	public class TestUser : ItemUser
	{
		/// <summary>
		/// Each forwarder calls the inherited setter so the test can change this user's claim on an
		/// item directly.
		/// </summary>
		public void Immediate(InventoryItem item) { SetItemImmediatelyUsable(item); }
		public void Eventual(InventoryItem item) { SetItemEventuallyUsable(item); }
		public void Unusable(InventoryItem item) { SetItemUnusable(item); }
	}

	/// <summary>
	/// An item that was never broadcast has no entry, so indexing it throws KeyNotFoundException
	/// rather than returning None.
	/// </summary>
	Dictionary<InventoryItem, ItemManager.ItemStatus> m_available = new Dictionary<InventoryItem, ItemManager.ItemStatus>();
	Dictionary<InventoryItem, ItemManager.ItemStatus> m_usable = new Dictionary<InventoryItem, ItemManager.ItemStatus>();

	public ItemStatusTests()
	{
		new GameObject("Items", typeof(ItemManager));
		// Assignment overwrites the item's entry, so earlier broadcasts are lost and only the last
		// one counts.
		ItemManager.ItemAvailabilityChanged += (item, dispenser, status) => m_available[item] = status;
		ItemManager.ItemUsabilityChanged += (item, user, status) => m_usable[item] = status;
	}

	/// <summary>
	/// The get-item action points at the given item, and the launcher test expects each run of this
	/// queue to add one to that item's quantity.
	/// </summary>
	static ActionQueue Queue(InventoryItem item)
	{
		GameObject go = new GameObject("Queue", typeof(ActionQueue), typeof(GetItemAction));
		go.GetComponent<GetItemAction>().m_item = item;
		return go.GetComponent<ActionQueue>();
	}

	[Fact]
	public void OverridesComeFirstThenImmediateThenEventualUsers()
	{
		InventoryItem key = Asset<InventoryItem>("Key");
		GameObject users = new GameObject("Users");
		TestUser eventual = users.AddComponent<TestUser>();
		TestUser immediate = users.AddComponent<TestUser>();
		// Trace: the eventual user alone gives Eventual, adding the immediate user gives
		// Immediate, and withdrawing it falls back to Eventual, so the other user's claim is still
		// held.
		eventual.Eventual(key);
		Assert.Equal(ItemManager.ItemStatus.Eventual, m_usable[key]);
		immediate.Immediate(key);
		Assert.Equal(ItemManager.ItemStatus.Immediate, m_usable[key]);
		immediate.Unusable(key);
		Assert.Equal(ItemManager.ItemStatus.Eventual, m_usable[key]);

		// The room starts inactive so the meta state and override are fully configured before any
		// activation runs.
		GameObject room = Inactive("Room");
		MetaState meta = Add<MetaState>(room, "m_stateIDs", new[] { 1, 2 });
		// Entries pair with the meta state's IDs by position: the first applies at the initial
		// state and forces the key to usable None and available Immediate, the second lists
		// nothing and releases the key after meta.State = 1.
		Add<ItemOverride>(room, "Info", new[]
		{
			new ItemOverrideInfo { AvailableItems = new List<InventoryItem> { key }, AvailableStatuses = new List<ItemManager.ItemStatus> { ItemManager.ItemStatus.Immediate },
				UsableItems = new List<InventoryItem> { key }, UsableStatuses = new List<ItemManager.ItemStatus> { ItemManager.ItemStatus.None } },
			new ItemOverrideInfo { AvailableItems = new List<InventoryItem>(), UsableItems = new List<InventoryItem>() },
		});
		room.SetActive(true);
		Player.Frame();
		// The override's None beats the remaining Eventual user.
		Assert.Equal(ItemManager.ItemStatus.None, m_usable[key]);
		Assert.Equal(ItemManager.ItemStatus.Immediate, m_available[key]);

		meta.State = 1;
		Assert.Equal(ItemManager.ItemStatus.Eventual, m_usable[key]);
		Assert.Equal(ItemManager.ItemStatus.None, m_available[key]);
		// With no override entry and no user left, the key drops to None.
		eventual.Unusable(key);
		Assert.Equal(ItemManager.ItemStatus.None, m_usable[key]);
	}

	[Fact]
	public void ClickLauncherRunsTheCurrentQueueAndOffersItsItemsAsTheStateMoves()
	{
		MainCamera();
		InventoryItem key = Asset<InventoryItem>("Key", "m_enablers", new[] { Asset<StateBool>("Key1"), Asset<StateBool>("Key2") });
		InventoryItem lamp = Asset<InventoryItem>("Lamp", "m_enablers", new[] { Asset<StateBool>("Lamp1") });
		GameObject room = Inactive("Room");
		MetaState meta = Add<MetaState>(room, "m_stateIDs", new[] { 1, 2, 3 });
		GameObject door = Clickable("Door", 0, 0);
		door.transform.parent = room.transform;
		ClickLauncher launcher = door.AddComponent<ClickLauncher>();
		ActionQueue lampQueue = Queue(lamp);
		// Entries keyed by StateID: 1 runs the key queue, 2 has no queue, 3 runs the lamp queue,
		// so the key starts Immediate and the lamp, reachable only in a later state, Eventual.
		launcher.m_queues = new[] { new LaunchInfo { actionQueue = Queue(key), StateID = 1 }, new LaunchInfo { StateID = 2 }, new LaunchInfo { actionQueue = lampQueue, StateID = 3 } };
		// A second launcher on the door with priority 5 has no queue in any state, yet the clicks
		// below still run the first launcher's queues.
		Add<ClickLauncher>(door, "m_priority", 5, "m_queues", new[] { new LaunchInfo { StateID = 1 }, new LaunchInfo { StateID = 2 }, new LaunchInfo { StateID = 3 } });
		room.SetActive(true);
		Player.Frame();
		Assert.Equal(ItemManager.ItemStatus.Immediate, m_available[key]);
		Assert.Equal(ItemManager.ItemStatus.Eventual, m_available[lamp]);

		// Each click runs the key queue once, so quantity goes 0 to 1 to 2.
		Click(door.transform);
		Assert.Equal(1, key.Quantity);
		Click(door.transform);
		Assert.Equal(2, key.Quantity);

		// State index 1 selects StateID 2, which has no queue: the door moves to the
		// ignore-raycast layer, the key stops being available and clicking gives no lamp.
		meta.State = 1;
		Click(door.transform);
		Assert.Equal(Layer.kIgnoreRaycast, door.layer);
		Assert.Equal(ItemManager.ItemStatus.None, m_available[key]);
		Assert.Equal(0, lamp.Quantity);

		meta.State = 2;
		Assert.Equal(ItemManager.ItemStatus.Immediate, m_available[lamp]);
		// An open closeup demotes the lamp to Eventual, and closing it restores Immediate.
		Zoomup zoomup = new GameObject("Closeup", typeof(Zoomup)).GetComponent<Zoomup>();
		zoomup.Open();
		Assert.Equal(ItemManager.ItemStatus.Eventual, m_available[lamp]);
		zoomup.Close();
		Assert.Equal(ItemManager.ItemStatus.Immediate, m_available[lamp]);
		Click(door.transform);
		Assert.Equal(1, lamp.Quantity);

		// With IDs {3, 1}, syncing rebuilds the entries to match, drops the StateID 2 entry and
		// keeps each queue with its StateID, so the lamp queue moves to the front.
		Player.Set(meta, "m_stateIDs", new[] { 3, 1 });
		launcher.SyncToMetaState();
		Assert.Equal(new[] { 3, 1 }, System.Array.ConvertAll(launcher.m_queues, q => q.StateID));
		Assert.Same(lampQueue, launcher.m_queues[0].actionQueue);
	}
}
