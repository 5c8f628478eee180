using System.Collections;
using UnityEngine;

/// <summary>
/// Gives the player one more of an item, by setting the first of its enablers not yet set.
/// </summary>
[AddComponentMenu("Game Building/Actions/Get Item")]
public class GetItemAction : QueuedAction
{
	public InventoryItem m_item;
	
	public override IEnumerator Run()
	{
		StateBool enabler = System.Array.Find(m_item.m_enablers, e => !e.Value);
		if (enabler != null)
		{
			enabler.Value = true;
		}
		yield break;
	}
}
