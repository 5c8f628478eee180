using System.Collections.Generic;
using UnityEngine;

/// <summary>Class for managing item transactions.</summary>
/// <remarks>
/// Incoming/outgoing items still get handled by the dispensers/users until this class knows about them.
/// So for example, after picking up a newItem, it isn't really "registered" until you've closed the
/// inventory at least once.
/// </remarks>
public class ItemManager : MonoBehaviour
{	/// <summary>Region for the delegates of the class.</summary>
	#region Delegates

	/// <summary>A delegate for if an item is usable or not.</summary>
	public delegate void ItemUsabilityChangedHandler(InventoryItem a_CItem, ItemUser a_CDispenser, ItemStatus a_eStatus);
	
	/// <summary>A delegate for if an item is available or not.</summary>
	public delegate void ItemAvailabilityChangedHandler(InventoryItem a_CItem, ItemDispenser a_CDispenser, ItemStatus a_eStatus);

	/// <summary>Declares the possible values of an item status.</summary>
	public enum ItemStatus
	{	Unset = 0,

		None,
		Eventual,
		Immediate
	}

	/// <summary>Event for when an item's usability status changes.</summary>
	public static event ItemUsabilityChangedHandler ItemUsabilityChanged = null;
	
	/// <summary>Event for when an item's availability status changes.</summary>
	public static event ItemAvailabilityChangedHandler ItemAvailabilityChanged = null;
	#endregion
	
	/// <summary>Unity function called when the object is created.</summary>
	private void Awake()
	{	if (s_CInstance == null)
		{	s_CInstance = this;
			s_CInstance.m_CUsers = new Dictionary<InventoryItem, List<ItemUser>>();
			s_CInstance.m_CDispensers = new Dictionary<InventoryItem, List<ItemDispenser>>();
			s_CInstance.m_COverrides = new Dictionary<InventoryItem, List<ItemOverride>>();
		}
		else
		{	Debug.LogWarning("Instance of ItemManager already exists");
		}
	}

	/// <summary>
	/// After quit begins, calls that find no instance return quietly instead of logging errors.
	/// </summary>
	private void OnApplicationQuit()
	{	s_bIgnoreRequests = true;
	}
	
	/// <summary>Registers the given user to an item in use.</summary>
	/// <param name="user">The ItemUser to register with the given item.</param>
	/// <param name="item">The InventoryItem to register with the given user.</param>
	public static void RegisterItemUser(ItemUser user, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (!s_CInstance.m_CUsers.ContainsKey(item))
			s_CInstance.m_CUsers[item] = new List<ItemUser>();
		
		// Duplicate registrations are allowed and each needs its own unregister, since Remove
		// takes one entry.
		s_CInstance.m_CUsers[item].Add(user);
	}
	
	/// <summary>Registers the given dispenser to an item in use.</summary>
	/// <param name="dispenser">The ItemDispenser to register with the given item.</param>
	/// <param name="item">The InventoryItem to register with the given dispenser.</param>
	public static void RegisterItemDispenser(ItemDispenser dispenser, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (!s_CInstance.m_CDispensers.ContainsKey(item))
			s_CInstance.m_CDispensers[item] = new List<ItemDispenser>();
		
		s_CInstance.m_CDispensers[item].Add(dispenser);
	}
	
	/// <summary>Registers the given override to the given item.</summary>
	/// <param name="itemOverride">The ItemOverride to register with the given item.</param>
	/// <param name="item">The InventoryItem to register with the given override.</param>
	public static void RegisterItemOverride(ItemOverride itemOverride, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (!s_CInstance.m_COverrides.ContainsKey(item))
			s_CInstance.m_COverrides[item] = new List<ItemOverride>();
		
		s_CInstance.m_COverrides[item].Add(itemOverride);
	}
	
	/// <summary>Unregisters the given user from an item in use.</summary>
	/// <param name="user">The ItemUser to unregister with the given item.</param>
	/// <param name="item">The InventoryItem to unregister with the given user.</param>
	public static void UnregisterItemUser(ItemUser user, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (s_CInstance.m_CUsers.ContainsKey(item))
			s_CInstance.m_CUsers[item].Remove(user);
	}
	
	/// <summary>Unregisters the given dispenser from an item in use.</summary>
	/// <param name="dispenser">The ItemDispenser to unregister with the given item.</param>
	/// <param name="item">The InventoryItem to unregister with the given dispenser.</param>
	public static void UnregisterItemDispenser(ItemDispenser dispenser, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (s_CInstance.m_CDispensers.ContainsKey(item))
			s_CInstance.m_CDispensers[item].Remove(dispenser);
	}
	
	/// <summary>Unregisters the given override from the given item.</summary>
	/// <param name="itemOverride">The ItemOverride to unregister with the given item.</param>
	/// <param name="item">The InventoryItem to unregister with the given override.</param>
	public static void UnregisterItemOverride(ItemOverride itemOverride, InventoryItem item)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}

		if (s_CInstance.m_COverrides.ContainsKey(item))
			s_CInstance.m_COverrides[item].Remove(itemOverride);
	}

	/// <summary>Updates the given item's availability state.</summary>
	/// <param name="a_CItem">The InventoryItem that may have a new availability state.</param>
	public static void UpdateItemAvailability(InventoryItem a_CItem)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}


		List<ItemOverride> cOverrides;
		s_CInstance.m_COverrides.TryGetValue(a_CItem, out cOverrides);
		// Priority is: first override with a set status, then any immediate dispenser, then any
		// eventual one, else None.
		if (cOverrides != null) //overrides can pass on if an item is immediately or eventually accessible
		{
			for (int i = 0; i < cOverrides.Count; i++)
			{
				ItemManager.ItemStatus status = cOverrides[i].GetAvailability(a_CItem);
				if(status != ItemManager.ItemStatus.Unset)
				{
					// A null dispenser goes to listeners for override-driven statuses as well as
					// for None.
					BroadcastAvailability(a_CItem, null, status);//null dispenser inhibits sparkling
					return;
				}
			}
		}
		
		List<ItemDispenser> cDispensers;
		s_CInstance.m_CDispensers.TryGetValue(a_CItem, out cDispensers);
		if (cDispensers != null)
		{
			for (int i = 0; i < cDispensers.Count; i++)
			{
				if (cDispensers[i].IsItemImmediatelyAvailable(a_CItem))
				{
					BroadcastAvailability(a_CItem, cDispensers[i], ItemStatus.Immediate);
					return;
				}
			}
			for (int i = 0; i < cDispensers.Count; i++)
			{
				if (cDispensers[i].IsItemEventuallyAvailable(a_CItem))
				{
					BroadcastAvailability(a_CItem, cDispensers[i], ItemStatus.Eventual);
					return;
				}
			}
		}
		
		BroadcastAvailability(a_CItem, null, ItemStatus.None);
	}
	
	/// <summary>Updates the given item's usability state.</summary>
	/// <param name="a_CItem">The InventoryItem that may have a new usability state.</param>
	public static void UpdateItemUsability(InventoryItem a_CItem)
	{
		if (!s_CInstance)
		{	if (!s_bIgnoreRequests)
				Debug.LogError("Item Manager instance is null");
			return;
		}


		List<ItemOverride> cOverrides;
		s_CInstance.m_COverrides.TryGetValue(a_CItem, out cOverrides);
		// Same priority as availability: overrides, then immediate users, then eventual users,
		// else None.
		if (cOverrides != null) //overrides can pass on if an item is immediately or eventually useable
		{
			for (int i = 0; i < cOverrides.Count; i++)
			{
				ItemManager.ItemStatus status = cOverrides[i].GetUsability(a_CItem);
				if(status != ItemManager.ItemStatus.Unset)
				{
					BroadcastUsability(a_CItem, null, status);
					return;
				}
			}
		}
		
		List<ItemUser> cUsers;
		s_CInstance.m_CUsers.TryGetValue(a_CItem, out cUsers);
		if (cUsers != null)
		{
			for (int i = 0; i < cUsers.Count; i++)
			{
				if (cUsers[i].IsItemImmediatelyUsable(a_CItem))
				{
					BroadcastUsability(a_CItem, cUsers[i], ItemStatus.Immediate);
					return;
				}
			}
			for (int i = 0; i < cUsers.Count; i++)
			{
				if (cUsers[i].IsItemEventuallyUsable(a_CItem))
				{
					BroadcastUsability(a_CItem, cUsers[i], ItemStatus.Eventual);
					return;
				}
			}
		}
		
		BroadcastUsability(a_CItem, null, ItemStatus.None);
	}
	
	/// <summary>Broadcasts a change in availability for the given item in use.</summary>
	/// <param name="a_CItem">The InventoryItem to use for broadcasting the event.</param>
	/// <param name="a_CDispenser">The ItemDispenser to use for broadcasting the event.</param>
	/// <param name="a_eStatus">The ItemStatus to use for broadcasting the event.</param>
	public static void BroadcastAvailability(InventoryItem a_CItem, ItemDispenser a_CDispenser, ItemStatus a_eStatus)
	{
		// Listeners hear every update, even when the status has not changed.
		if (ItemAvailabilityChanged != null)
			ItemAvailabilityChanged(a_CItem, a_CDispenser, a_eStatus);
	}
	
	/// <summary>Broadcasts a change in usability for the given item in use.</summary>
	/// <param name="a_CItem">The InventoryItem to use for broadcasting the event.</param>
	/// <param name="a_CUser">The ItemUser to use for broadcasting the event.</param>
	/// <param name="a_eStatus">The ItemStatus to use for broadcasting the event.</param>
	public static void BroadcastUsability(InventoryItem a_CItem, ItemUser a_CUser, ItemStatus a_eStatus)
	{
		if (ItemUsabilityChanged != null)
			ItemUsabilityChanged(a_CItem, a_CUser, a_eStatus);
	}
	
	/// <summary>Region for all fields and members of the class.</summary>
	#region Class members

	protected static ItemManager s_CInstance = null;			///< Singleton Instance
	protected static bool s_bIgnoreRequests = false;			///< Do not broadcast events. Needed for when it is being destroyed, triggering events can cause some log errors

	Dictionary<InventoryItem, List<ItemUser>> m_CUsers = null;
	Dictionary<InventoryItem, List<ItemDispenser>> m_CDispensers = null;
	Dictionary<InventoryItem, List<ItemOverride>> m_COverrides = null;
	#endregion
}
