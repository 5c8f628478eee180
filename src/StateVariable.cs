using UnityEngine;

// StateVariable is the parent class of StateBool, StateInt and StateString.
// Each of thoses subclasses provides implementations for Serialize and Deserialize,
// and the other subclasses implement accessors with side-effects for informing state
// manager when the value changed. All of this is encapsulated here using a second
// data structure (the StateVariableBundle) which exposes an array of StateVariables
// of mixed subtype. The justification for the design is that I don't want to iterate
// over every StateVariable in existence every time I search for one with a given name.
// It also provides an abstract serialization interface to the thing which stores all
// of the StateVariables.
public abstract class StateVariable : ScriptableObject
{
    /// <summary>
    /// Serialize and Deserialize must round-trip one value as text, because the saved line is name,
    /// tab, then this string.
    /// </summary>
    public abstract string Serialize();
    public abstract void Deserialize(string s);

    /// <summary>
    /// Reset should restore the default value through the notifying setter, so that batching and
    /// listeners see the change.
    /// </summary>
    public virtual void Reset() { }
}
