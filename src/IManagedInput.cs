/// <summary>
/// Something on a clicked object that may take the click. The highest Priority goes first, and the
/// first that takes it ends the search.
/// </summary>
public interface IManagedInput
{
	int Priority { get; }
	bool WantsInput { get; }
	bool OnManagedInputUp();
}
