/*
 * An integer state value that notifies StateManager subscribers only when an assignment changes
 * it. It saves as decimal text, parses back with int.Parse (which throws on bad text), and Reset
 * sets it to zero.
 */
using UnityEngine;

public class StateInt : StateVariable
{

    protected int m_value;

    public int Value
    {
        get
        {
            return m_value;
        }
        set
        {
            int oldValue = m_value;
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
        Value = int.Parse(s);
    }

    public override void Reset()
    {
        Value = 0;
    }

}
