/*
 * A serializable completion test on one state variable: either a StateBool that must be true, or a
 * StateInt that must reach m_meetOrExceed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StateVariableChecker
{
    public StateBool m_bool;
    public StateInt m_int;
    public int m_meetOrExceed;

    public StateVariableChecker() { }

    public StateVariableChecker(StateBool stateBool)
    {
        m_bool = stateBool;
    }

    public StateVariableChecker(StateInt stateInt, int meetOrExceed)
    {
        m_int = stateInt;
        m_meetOrExceed = meetOrExceed;
    }

    /// <summary>
    /// The bool wins if both are set, and an empty checker is never met; for example, an int of 3
    /// with a threshold of 3 passes.
    /// </summary>
    public bool Check()
    {
        if (m_bool != null)
        {
        	return m_bool.Value;
        }

        if (m_int != null)
        {
           	return m_int.Value >= m_meetOrExceed;
        }

        return false;
    }

    /// <summary>
    /// Same priority as Check; null when neither variable is set.
    /// </summary>
    public StateVariable Relevant()
    {
        if (m_bool != null)
        {
            return m_bool;
        }
        else if (m_int != null)
        {
            return m_int;
        }
        return null;
    }
    
    // Returns whether something about the object changed
    public bool DrawInspector() 
    {
        bool change = false;
        
        GUILayout.BeginHorizontal();

        
        // A checker with no variable shows MISSING.
        if (Relevant() == null)
        {
            GUILayout.Label("MISSING");
        }
        else
        {
            GUILayout.Label(Relevant().name);
            if (m_int != null)
            {
                GUILayout.Label(" >= ");
            }
        }
        GUILayout.EndHorizontal();
        
        return change;
    }

}
