/// <summary>
/// Told by StateManager when a state variable it subscribed to changes; in a batch, once at the end.
/// </summary>
public interface IStateListener
{
    void OnStateChange();
}
