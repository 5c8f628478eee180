/// <summary>
/// A component that a MetaState above it drives: told when the state changes, and synced to the
/// MetaState's states.
/// </summary>
public interface IMetaStateControlled
{
	void OnMetaStateChange();
	void SyncToMetaState();
}
