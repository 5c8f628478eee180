using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// One challenge in the graph. Completion is derived from its checkers, which are re-evaluated
/// whenever a subscribed state variable changes.
/// </summary>
public class ChallengeNode : IStateListener
{
    protected bool m_forcedComplete;
    
    // A set of criteria that, when resolved, show that this challenge is complete
    private List<StateVariableChecker> m_checks;
    // Previously resolved challenges that must be resolved for this challenge to appear
    private List<ChallengeNode> m_prerequisites;
    // Challenges that are available when this challenge is completed
    private List<ChallengeNode> m_children;
        
    // The name of this challenge that the designer gave it
    public string Name { get; private set; }
    // The location this challenge is given from and completed at. May be null.
    public string Location { get; set; }
    
    // Readable
    public string Hint { get { return LocalText.Get(Stringx.InterpretEscapeStrings(HintKey)); } }
    // The key into the Hint localization, set from file
    public string HintKey { protected get; set; }

    // Readable
    public string Task     { get { return TaskKey == null ? string.Empty : LocalText.Get(Stringx.InterpretEscapeStrings(TaskKey)); } }
    // The key into the Task localization, set from file
    public string TaskKey  { protected get; set; }

    // The overall state of this challenge. Set when its criteria are reached.
    public bool Complete { get; private set; }

    // The challenges that must be completed for this one to appear.
    public List<ChallengeNode> Prerequisites { get { return m_prerequisites; } }
    // The challenges that, once fulfilled, this challenge leads to.
    public List<ChallengeNode> Children { get { return m_children; } }
    
    public List<string> Vars 
    {
        get
        {
            List<string> ret = new List<string>();
            foreach (StateVariableChecker check in m_checks)
            {
                // Throws if a checker holds neither variable, because Relevant then returns null.
                ret.Add(check.Relevant().name);
            }
            return ret;
        }
    }

    // Constructor
    public ChallengeNode(string name)
    {
        Name = name;
        m_checks = new List<StateVariableChecker>();
        m_prerequisites = new List<ChallengeNode>();
        m_children = new List<ChallengeNode>();
    }

    public void AddPrerequisite(ChallengeNode n)
    {
        // Links both directions at once, so Children and Prerequisites always mirror each other.
        n.m_children.Add(this);
        m_prerequisites.Add(n);
    }
    
    public void AddCompleter(StateBool sb)
    {
        m_checks.Add(new StateVariableChecker(sb));
        StateManager.Subscribe(sb, this);        
    }
    
    public void AddCompleter(StateInt si, int meetOrExceed)
    {
        m_checks.Add(new StateVariableChecker(si, meetOrExceed));
        StateManager.Subscribe(si, this);
    }
     
    

    // Returns whether all the challenges listed as required are completed
    public bool PrerequisitesComplete()
    {
        // A node with no prerequisites is always available.
        return !m_prerequisites.Exists(delegate(ChallengeNode n) { return n.Complete == false; });
    }

    // IStateListener implementation
    public void OnStateChange()
    {        
        // With no checkers, newComplete stays true, so the first notification marks the node
        // complete. Nodes without "c" lines never get a notification, though, so they stay
        // incomplete.
        bool newComplete = true;
        foreach (StateVariableChecker check in m_checks)
        {
            if (!check.Check())
            {
                newComplete = false;
                break;
            }
        }

        if (newComplete != Complete)
        {
            Complete = newComplete;
        }
    }
    
    /// <summary>
    /// Depth-first search that follows Children in file order from completed nodes. It returns the
    /// first incomplete node whose prerequisites are all complete, or null. Shared children may be
    /// visited more than once.
    /// </summary>
    public ChallengeNode GetForwardsChallenge()
    {
        if (!Complete)
        {
            if (PrerequisitesComplete())
            {
                return this;
            }
        }
        else
        {
            foreach (ChallengeNode node in m_children)
            {
                ChallengeNode child = node.GetForwardsChallenge();
                if (child != null)
                {
                    return child;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Walks toward prerequisites from an incomplete node and returns the first one that can be
    /// played now. A completed node returns null.
    /// </summary>
    public ChallengeNode GetBackwardsChallenge() 
    {
        if (!Complete)
        {
            if (PrerequisitesComplete())
            {
                return this;
            }
            else
            {
                foreach (ChallengeNode node in m_prerequisites)
                {
                    ChallengeNode ancestor = node.GetBackwardsChallenge();
                    if (ancestor != null)
                    {
                        return ancestor;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Completes prerequisites first, so by the time this node's own variables change, the earlier
    /// nodes already satisfy their checks. m_forcedComplete stops repeat visits through shared
    /// ancestors.
    /// </summary>
    public void ForceComplete()
    {
        if (!Complete && !m_forcedComplete)
        {
            m_forcedComplete = true;
            foreach (ChallengeNode prerequisite in Prerequisites)
            {
                prerequisite.ForceComplete();
            }
            foreach (StateVariableChecker check in m_checks)
            {
                if (check.m_bool != null)
                {
                    check.m_bool.Value = true;
                }
                if (check.m_int != null)
                {
                    // Raises the counter to the threshold, never lowering a value that was already
                    // higher.
                    check.m_int.Value = Mathf.Max(check.m_int.Value, check.m_meetOrExceed);
                }
            }
        }
    }


} // END ChallengeNode
