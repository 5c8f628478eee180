/*
 * Serialized asset holding a list of state variables; Vars returns the stored array itself, not a
 * copy.
 */
using UnityEngine;

public class StateVariableBundle : ScriptableObject
{
    [SerializeField]
    protected StateVariable[] m_vars;

    public StateVariable[] Vars { get { return m_vars; } }
}
