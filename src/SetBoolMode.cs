/// <summary>
/// What a StateVariableSetter does to its bool.
/// </summary>
public enum SetBoolMode
{
    SetTrue,
    SetFalse
}
