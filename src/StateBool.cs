/*
 * A boolean state value that notifies StateManager subscribers only when an assignment actually
 * changes it. It round-trips through bool.ToString and bool.Parse, and Reset sets it to false.
 */
using UnityEngine;

public class StateBool : StateVariable
{
    protected bool m_value;

    public bool Value
    {
        get
        {
            return m_value;
        }
        set
        {
            bool oldValue = m_value;
            m_value = value;

            if (oldValue != value)
            {
                StateManager.NotifySubscribers(this);
            }
        }
    }

    public override string Serialize()
    {
        return m_value.ToString();
    }

    public override void Deserialize(string s)
    {
        Value = bool.Parse(s);
    }
    
    public override void Reset()
    {
        Value = false;
    }

}
