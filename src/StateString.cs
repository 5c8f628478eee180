/*
 * A string state value that notifies StateManager subscribers when assignment changes it by
 * ordinal comparison. It starts and resets as an empty string, and serializes as the raw text.
 */
using UnityEngine;

public class StateString : StateVariable
{
    #region Privs
    protected string m_value = string.Empty;
    #endregion

    public string Value
    {
        get
        {
            return m_value;
        }
        set
        {
            string oldValue = m_value;
            m_value = value;

            if (oldValue != value)
            {
                StateManager.NotifySubscribers(this);
            }
        }
    }

    #region StateVariable Overrides
    public override string Serialize()
    {
        return m_value;
    }

    public override void Deserialize(string s)
    {
        Value = s;
    }

    public override void Reset()
    {
        Value = string.Empty;
    }
    #endregion
}
