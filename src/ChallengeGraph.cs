/*
 * Reads a tab-separated challenge definition into a graph of ChallengeNode objects, then answers
 * which challenge the player should see next, either overall or at a named location. Initialize
 * must run first. It replaces all static lookups, and each line's first field then picks an
 * action: begin/end pairs define one node each, and the first block to register becomes the root.
 * Prerequisite lines may only name nodes from earlier blocks, so links always run from earlier
 * blocks to later ones. Completion lines look variables up through StateManager, so StateManager
 * must have built its variable lookup before Initialize runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ChallengeGraph
{
    // Private attributes
    static ChallengeNode m_rootNode;
    /// <summary>
    /// Task alias to task key, filled by task lines and read by t lines at the moment they are
    /// parsed, so an alias must be declared before it is used.
    /// </summary>
    static Dictionary<string, string> m_tasks;
    /// <summary>
    /// Filled on begin; used to reject duplicate names and to resolve r lines.
    /// </summary>
    static Dictionary<string, ChallengeNode> m_nodesByName;
    /// <summary>
    /// Nodes per location in the order their l lines were read; a node with several l lines sits in
    /// several lists, while its Location keeps the last one.
    /// </summary>
    static Dictionary<string, List<ChallengeNode>> m_nodesByLocation;

    // Properties
    public static ChallengeNode Root { get { return m_rootNode; } }

    // Setup
    public static void Initialize(TextAsset dagText)
    {
        float startTime = Time.realtimeSinceStartup;

        // Fresh lookups mean later queries only see nodes from this text, even if Initialize is
        // called again.
        m_rootNode = null;

        m_nodesByName = new Dictionary<string, ChallengeNode>();
        m_nodesByLocation = new Dictionary<string, List<ChallengeNode>>();
        m_tasks      = new Dictionary<string, string>();
        StringReader reader = new StringReader(dagText.text);


        // Non-null only between begin and end; every per-node line checks it before touching the
        // node.
        ChallengeNode currentNode = null;
        // Zero-based count of every line read, blank ones included; error messages add 1 to report
        // a 1-based line.
        int arrayIndex = 0;

        while (reader.Peek() != -1)
        {
            string line      = reader.ReadLine();
            // Fields must be separated by tabs. A line like "begin Foo" with a space arrives as
            // one field and lands in the unknown-symbol error.
            string[] parts   = line.Split('\t');

            if (parts.Length == 0)
            {
                continue;
            }

            switch(parts[0])
            {
                // task<TAB>alias<TAB>key; the first declaration of an alias wins and a repeat is
                // logged and ignored. For example, "task, intro, TASK_INTRO" makes a later "t,
                // intro" set TaskKey to TASK_INTRO.
                case "task":
                    if (parts.Length > 2)
                    {
                        if (!m_tasks.ContainsKey(parts[1]))
                        {
                            m_tasks[parts[1]] = parts[2];
                        }
                        else
                        {
                            MalformedFileError(line, arrayIndex, "Task already declared");
                        }
                    }
                    else
                    {
                        NotEnoughFieldsError(arrayIndex);
                    }
                    break;
                // begin<TAB>name opens a block, and an open block refuses another begin. On a
                // duplicate name the error is logged, yet the block still opens with a new node
                // that is neither registered by name nor made root.
                case "begin":
                    if (currentNode == null)
                    {
                        if (parts.Length > 1)
                        {
                            currentNode = new ChallengeNode(parts[1]);
                            if (!m_nodesByName.ContainsKey(currentNode.Name)) 
                            {
                                m_nodesByName[currentNode.Name] = currentNode;
                                if (m_rootNode == null)
                                {
                                    m_rootNode = currentNode;
                                }
                            }
                            else
                            {
                                MalformedFileError(parts[1], arrayIndex, "Challenge with this name already defined");
                            }
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Previous block not ended");
                    }
                    break;
                // Closing the block without an l line only warns; the node stays in the name map
                // and in the graph.
                case "end":
                    if (currentNode != null)
                    {
                        if (currentNode.Location == null)
                        {
                            Debug.LogWarning("No location specified for challenge " + currentNode.Name);
                        }
                        currentNode = null;
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Block not yet begun");
                    }
                    break;
                // r<TAB>name records a prerequisite and also makes this node a child of it. Only
                // earlier blocks can be named and self-reference is refused, which keeps the graph
                // free of cycles.
                case "r":
                    if (currentNode != null)
                    {
                        if (parts.Length > 1)
                        {
                            if (parts[1] == currentNode.Name)
                            {
                                MalformedFileError(line, arrayIndex, "Challenge cannot require itself");
                            }
                            else if (m_nodesByName.ContainsKey(parts[1]))
                            {
                                currentNode.AddPrerequisite(m_nodesByName[parts[1]]);
                            }
                            else
                            {
                                MalformedFileError(line, arrayIndex, "That challenge node not yet declared");
                            }
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Not between 'begin' and 'end' tags");
                    }
                    break;
                // Two fields make a StateBool completer; three make a StateInt completer that is
                // met once the value reaches the third field. For example, "c, keysFound, 3" is
                // met at keysFound >= 3. A missing or wrongly typed variable is logged and
                // skipped, and any other field count goes to NotEnoughFieldsError.
                case "c":
                    if (currentNode != null)
                    {
                        if (parts.Length == 2)
                        {
                            // The cast yields null for a name that resolves to a non-bool
                            // variable, so that case is reported like a missing one.
                            StateBool status = StateManager.FindVariable(parts[1]) as StateBool;
                            if (status == null)
                            {
                                Debug.LogError("Could not fetch StateBool " + parts[1] + " for challenge " + currentNode.Name + " on line " + (arrayIndex + 1));
                            }
                            else
                            {
                                currentNode.AddCompleter(status);
                            }
                        }
                        else if (parts.Length == 3)
                        {
                            int value = 0;
                            // The number is validated before the variable lookup, so a bad number
                            // is reported even when the variable exists.
                            if (!int.TryParse(parts[2], out value))
                            {
                                MalformedFileError(line, arrayIndex, "Could not parse 3rd field as an integer value");
                            }
                            else
                            {
                                StateInt count = StateManager.FindVariable(parts[1]) as StateInt;
                                if (count == null)
                                {
                                    Debug.LogError("Could not fetch StateInt " + parts[1] + " for challenge " + currentNode.Name + " on line " + (arrayIndex + 1));
                                }
                                else
                                {
                                    currentNode.AddCompleter(count, value);
                                }
                            }
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Not between 'begin' and 'end' tags");
                    }
                    break;
                // A later h line in the same block overwrites the earlier hint key.
                case "h":
                    if (currentNode != null)
                    {
                        if (parts.Length > 1)
                        {
                            currentNode.HintKey = parts[1];
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Not between 'begin' and 'end' tags");
                    }
                    break;
                // Sets Location and also appends the node to that location's list, creating the
                // list on first use.
                case "l":
                    if (currentNode != null)
                    {
                        if (parts.Length > 1)
                        {
                            currentNode.Location = parts[1];
                            if (!m_nodesByLocation.ContainsKey(parts[1]))
                            {
                                m_nodesByLocation[parts[1]] = new List<ChallengeNode>();
                            }
                            m_nodesByLocation[parts[1]].Add(currentNode);
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Not between 'begin' and 'end' tags");
                    }
                    break;
                // i lines are accepted and do nothing.
                case "i":
                    break;
                case "t":
                    if (currentNode != null)
                    {
                        if (parts.Length > 1)
                        {
                            // An unknown alias is used directly as the task key.
                            if (m_tasks.ContainsKey(parts[1]))
                            {
                                currentNode.TaskKey = m_tasks[parts[1]];
                            }
                            else
                            {
                                currentNode.TaskKey = parts[1];
                            }
                        }
                        else
                        {
                            NotEnoughFieldsError(arrayIndex);
                        }
                    }
                    else
                    {
                        MalformedFileError(parts[0], arrayIndex, "Not between 'begin' and 'end' tags");
                    }
                    break;
                // A blank line splits into a single empty field and is skipped.
                case "":
                    break;
                default:
                    MalformedFileError(parts[0], arrayIndex, "Did not know how to handle symbol");
                    break;
            }
            // Runs for every line, ignored ones included, so reported line numbers match the file.
            arrayIndex++;
        }

        Debug.LogWarning("DAG processed in " + (Time.realtimeSinceStartup - startTime) + " seconds");
    }
    
    /// <summary>
    /// Checks the root: it returns the root if the root is incomplete and its prerequisites are
    /// done. Otherwise it searches depth-first through the children, in the order their r lines
    /// linked them, and returns the first hit, or null.
    /// </summary>
    public static ChallengeNode GetChallenge()
    {
        return m_rootNode.GetForwardsChallenge();
    }

    /// <summary>
    /// Prefers an incomplete, completable challenge at the location, and falls back to the global
    /// search from the root when there is none.
    /// </summary>
    public static ChallengeNode GetChallenge(string location)
    {
        ChallengeNode node = GetChallengeForLocation(location);
        return node ?? m_rootNode.GetForwardsChallenge();
    }

    public static ChallengeNode GetChallengeForLocation(string location)
    {
        return GetChallengeForLocation(location, true);
    }

    /// <summary>
    /// With requireCompletable false, it returns the first incomplete node in file order even if
    /// its prerequisites are still open.
    /// </summary>
    public static ChallengeNode GetChallengeForLocation(string location, bool requireCompletable)
    {
        // If there are no challenges specified for a location, return null
        if (!m_nodesByLocation.ContainsKey(location))
        {
            return null;
        }

        // Iterate over all challenges at this location, and return the first one that is incomplete.
        // If requireCompletable is true, the challenge also at least needs to have all of its
        // prerequisites completed. Returns null if no challenge found.
        foreach (ChallengeNode node in m_nodesByLocation[location])
        {
            if (!node.Complete)
            {                
                if (!requireCompletable || node.PrerequisitesComplete())
                {
                    return node;
                }
            }
        }
        return null;
    }
    
    public static List<ChallengeNode> GetAllChallengesForLocation(string location)
    {
        // If there are no challenges specified for a location, return an empty list
        if (!m_nodesByLocation.ContainsKey(location))
        {
            return new List<ChallengeNode>();
        }
        
        // Returns a copy, so callers can change the list without altering the stored one.
        return new List<ChallengeNode>(m_nodesByLocation[location]);
    }
    
    private static void NotEnoughFieldsError(int arrayIndex)
    {
        // arrayIndex is zero-based, hence the +1.
        Debug.LogError("Challenge Graph: Not enough fields on line " + (arrayIndex + 1) + ". Remember: Tab separation required!");
    }

    private static void MalformedFileError(string type, int arrayIndex, string explanation)
    {
        Debug.LogError("Challenge Graph: Cannot '" + type + "' on line " + (arrayIndex + 1) + ": " + explanation);
    }
} // END class ChallengeGraph
