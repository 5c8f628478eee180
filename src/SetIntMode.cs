/// <summary>
/// What a StateVariableSetter does to its int.
/// </summary>
public enum SetIntMode
{
    Increment,
    Set
}
