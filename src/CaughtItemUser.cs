using UnityEngine;

/// <summary>
/// The user of the ItemCatcher on its object: it wants its items, and sets its variable when one of
/// them is used on it.
/// </summary>
[AddComponentMenu("Input/Caught Item User")]
public class CaughtItemUser : MonoBehaviour, ICaughtItemUser
{
	[SerializeField] protected InventoryItem[] m_desiredItems = new InventoryItem[0];
	[SerializeField] protected StateBool m_usedVar;
	
	protected void Awake()
	{
		GetComponent<ItemCatcher>().User = this;
	}
	
	public InventoryItem[] DesiredItems()
	{
		return m_desiredItems;
	}
	
	public bool ItemUsed(InventoryItem item)
	{
		if (System.Array.IndexOf(m_desiredItems, item) < 0)
		{
			return false;
		}
		m_usedVar.Value = true;
		return true;
	}
}
