/// <summary>
/// What an ItemCatcher asks about the items dropped on it: which it wants, and whether one was used.
/// </summary>
public interface ICaughtItemUser
{
	bool ItemUsed(InventoryItem item);
	InventoryItem[] DesiredItems();
}
