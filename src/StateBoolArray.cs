using System;

/// <summary>
/// Holds an array of flags, saved as "True,False,..." and starting empty. Subscribers are notified
/// when a new array is set; flags changed in place are saved but not notified.
/// </summary>
public class StateBoolArray : StateVariable
{
    protected bool[] m_value = new bool[0];

    public bool[] Value
    {
        get
        {
            return m_value;
        }
        set
        {
            bool[] oldValue = m_value;
            m_value = value;

            if (oldValue != value)
            {
                StateManager.NotifySubscribers(this);
            }
        }
    }

    public override string Serialize()
    {
        return string.Join(",", m_value);
    }

    public override void Deserialize(string s)
    {
        Value = s == string.Empty ? new bool[0] : Array.ConvertAll(s.Split(','), bool.Parse);
    }

    public override void Reset()
    {
        Value = new bool[0];
    }
}
