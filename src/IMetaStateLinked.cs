/// <summary>
/// Data that belongs to one state of a MetaState, found by the state's ID.
/// </summary>
public interface IMetaStateLinked
{
	int StateID { get; set; }
}
