/*
 * Central registry for state variables. Awake maps every bundled variable by lowercased name,
 * creates the listener table and registers with UserProfile. Setting a variable's value calls
 * NotifySubscribers, which either calls each listener at once or, while batching, collects the
 * listeners into a set that EndBatching calls once each. Loading from a profile resets every
 * variable, then applies "name<TAB>value" lines, each inside its own batch; saving writes the same
 * format back.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class StateManager : MonoBehaviour, IProfileData
{
    public static bool Loaded { get { return m_instance != null; } }
    public static bool Loading { get; private set; }
    /// <summary>
    /// Keys are lowercased so lookups ignore case; two variables differing only in case would share
    /// one key, with the later one kept.
    /// </summary>
    private static Dictionary<string, StateVariable> m_varsByName;
    
    private static Dictionary<StateVariable, List<IStateListener>> m_listeners;
    
    /// <summary>
    /// While true, notifications are only collected; EndBatching turns this off and delivers them.
    /// </summary>
    private static bool							m_batchNotifications = false;
    private static HashSet<IStateListener>		m_batchedListeners;

    private static StateManager m_instance = null;
    
    public StateInt 		m_profileHOSeedVar;
    public StateString 		m_profileLocationVar;

    /// <summary>
    /// Lowercases the query to match the keys; it needs Awake to have built the map first.
    /// </summary>
    public static StateVariable FindVariable(string name)
    {
        if (m_varsByName.ContainsKey(name.ToLower()))
        {
            return m_varsByName[name.ToLower()];
        }

        return null;
    }
    
    public static void ResetState()
    {
        // Batching makes each listener react once, after all variables are back at their reset
        // values.
        StartBatching();
        foreach (StateVariable stateVar in StateVariableBundler.GetVars())
        {
        	stateVar.Reset();
        }
        EndBatching();
    }

    public static void LoadStateArray(string[] stateStrings)
    {
    	Loading = true;

        StartBatching();
        HashSet<StateVariable> setVars = new HashSet<StateVariable>();

        // A value that can't be read throws, but the load still ends as a load does, so the batch
        // doesn't stay open and listeners go on hearing changes.
        try
        {
            foreach (string s in stateStrings)
            {
                string[] data = s.Split('\t');

                // Fields after the second are ignored.
                if (data.Length < 2) { Debug.LogWarning(s + " lacks a value and could not be loaded."); continue; }

                StateVariable stateVar = FindVariable(data[0]);
                if (stateVar != null)
                {
                    stateVar.Deserialize(data[1]);
                    setVars.Add(stateVar);
                }
                else
                {
                    Debug.LogWarning("The state variable " + data[0] + " was not found");
                }
            }
        }
        finally
        {
            EndBatching();
            Loading = false;
        }

        // Every bundled variable that a non-empty load did not mention is warned about and keeps
        // its current value.
        if (stateStrings.Length > 0)
        {
            foreach (StateVariable stateVar in StateVariableBundler.GetVars())
            {
                if (!setVars.Contains(stateVar)) { Debug.LogWarning("The state variable " + stateVar.name + " was not set on load"); }
            }
        }
        else
        {
            // Nothing to load! This is probably first time play, so do some init stuff
            OneTimeSetup();
        }
    }

    /// <summary>
    /// One entry per bundled variable, in bundle order, as name, tab, serialized value.
    /// </summary>
    public static string[] GetStateArray()
    {
        string[] output = new string[StateVariableBundler.GetVars().Length];

        for (int i = 0; i < output.Length; i++)
        {
            StateVariable stateVar = StateVariableBundler.GetVars()[i];
            output[i] = stateVar.name + "\t" + stateVar.Serialize();
        }

        return output;
    }

    public static void OneTimeSetup()
    {
        // Pre-Process: Make this consistent over devices
        m_instance.m_profileHOSeedVar.Value = Random.Range(0,32000);
    }
    
    
    
    /// <summary>
    /// A listener is stored once per variable, so repeated subscriptions still produce one call per
    /// change.
    /// </summary>
    public static void Subscribe(StateVariable variable, IStateListener subscriber)
    {
        if (variable == null)
        {
            Debug.LogError("Cannot subscribe to null variable, " + subscriber.ToString());
            return;
        }

        if (!m_listeners.ContainsKey(variable))
        {
            m_listeners[variable] = new List<IStateListener>();
        }

        if (!m_listeners[variable].Contains(subscriber))
        {
            m_listeners[variable].Add(subscriber);    
        }
    }

    /// <summary>
    /// Removing an unknown listener or variable does nothing.
    /// </summary>
    public static void Unsubscribe(StateVariable variable, IStateListener unsubscriber)
    {
        if (variable == null)
        {
            Debug.LogError("Cannot unsubscribe from null variable, " + unsubscriber.ToString());
            return;
        }

        if (m_listeners.ContainsKey(variable))
        {
            m_listeners[variable].Remove(unsubscriber);
        }
    }

    /// <summary>
    /// A nested call logs an error and keeps the current set, so the first EndBatching ends the
    /// whole batch.
    /// </summary>
    public static void StartBatching()
    {
        if (m_batchNotifications)
        {
            Debug.LogError ("Cannot nest batches");
        }
        else
        {
            m_batchNotifications = true;
            m_batchedListeners = new HashSet<IStateListener>();
        }
    }

    /// <summary>
    /// Batching is switched off and the set copied and cleared before any listener runs, so a
    /// listener that changes state is notified immediately instead of altering the set being
    /// walked.
    /// </summary>
    public static void EndBatching()
    {
        m_batchNotifications = false;

        IStateListener[] listeners = new IStateListener[m_batchedListeners.Count];
        m_batchedListeners.CopyTo(listeners);
       
        m_batchedListeners.Clear();	// just in case <g> 
       
        foreach (IStateListener listener in listeners)
        {
            listener.OnStateChange();
        }
    }      
    
    
    public static void NotifySubscribers(StateVariable svar)
    {
        if (m_listeners != null && m_listeners.ContainsKey(svar))    // Need null guard for when the var changes before subscribers have init'ed
        {
           	// Listeners are copied first, so one that subscribes or unsubscribes during its
           	// callback does not disturb this loop.
           	IStateListener[] listeners = new IStateListener[m_listeners[svar].Count];

            m_listeners[svar].CopyTo(listeners);
            
            foreach (IStateListener listener in listeners)
            {
                if (m_batchNotifications)
                {
                    m_batchedListeners.Add(listener);
                }
                else 
                {
                    listener.OnStateChange();
                }
            }
        }
    }
    
    public static int HOSeed()
    {
        return m_instance.m_profileHOSeedVar.Value;
    }
    
    public static StateString CurrentLocationVar()
    {
        return m_instance.m_profileLocationVar;
    }
    
    public static StateVariable[] AllVars()
    {
        return StateVariableBundler.GetVars();
    }

    public void SetupStaticEditorReferences()
    {   	
        // Only fills the instance if none is set; Awake always overwrites it.
        if (!m_instance) { m_instance = this; }
    }
    
    // === IProfileData implementation
	public string FileName { get { return "vars"; } }
    protected void Awake()
    {
        m_varsByName = new Dictionary<string, StateVariable>();
        
        foreach (StateVariable stateVar in StateVariableBundler.GetVars())
        {
            m_varsByName[stateVar.name.ToLower()] = stateVar;
        }

        m_listeners = new Dictionary<StateVariable, List<IStateListener>>();
        m_instance = this;
        // Profile data for this object is stored under the name returned by FileName.
        UserProfile.RegisterData(this);
    }

    public string[] SaveToStrings()
    {
        return GetStateArray();
    }
    
	public void LoadFromStrings(string[] strings)
    {
        // We clear the state because we want everything to be loaded from
        // the server instead of the State's fallback value to come into play
        ResetState();
        LoadStateArray(strings);
	}
} // END class
