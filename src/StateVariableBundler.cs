using System;
using UnityEngine;

/// <summary>
/// StateVariableBundler.
/// 
/// A ScriptableObject loaded from Resources which gathers the
/// StateVariableBundles into a single array of state variables.
/// </summary>
public class StateVariableBundler : ScriptableObject
{
	public static readonly int kVariablesPerBundle = 512;

	[SerializeField]
	protected int m_numBundles;
	
	protected static string Filename
	{ 
		get { return "StateVariableBundler"; } 
	}
	
	private StateVariable[] m_allVars;
	private bool m_loadedVars = false;
	protected static StateVariableBundler m_instance = null;
	protected static StateVariableBundler Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = Resources.Load("StateVarBundles/" + Filename, typeof(StateVariableBundler)) as StateVariableBundler;
				if (!m_instance)
				{
					Debug.LogError("Could not find " + Filename + " in Resources! Default values used all around!");
					m_instance = ScriptableObject.CreateInstance<StateVariableBundler>();
				}
			}
			
			return m_instance;
		}
	}

	/// <summary>
	/// Loads lazily on first call and caches the result. All callers share the same array, in
	/// bundle order.
	/// </summary>
	public static StateVariable[] GetVars()
    {
        if (!Instance.m_loadedVars)
        {
            Instance.LoadVars();
        }
        return Instance.m_allVars;
    }
    
    private void LoadVars()
    {
        // The flag is set before loading, so if a bundle fails to load the attempt is not repeated
        // and m_allVars stays null.
        m_loadedVars = true;
        StateVariableBundle[] bundles = new StateVariableBundle[m_numBundles];
        int nVars = 0;
        
        // Assemble the bundles
        for (int i = 0; i < m_numBundles; i++)
        {
            // Expects bundles numbered 0 to m_numBundles - 1 with no gaps. A missing one throws on
            // the next line.
            bundles[i] = Resources.Load(ResourcePathForBundle(i)) as StateVariableBundle;
            nVars += bundles[i].Vars.Length;
        }

        m_allVars = new StateVariable[nVars];
        
        // Build the big array
        int j = 0;
        // Concatenates the bundles in index order. For example, bundles of 512 and 3 variables
        // give 515 entries, with bundle1 starting at 512.
        for (int i = 0; i < bundles.Length; i++)
        {
            System.Array.Copy(bundles[i].Vars, 0, m_allVars, j, bundles[i].Vars.Length);

            j += bundles[i].Vars.Length;
        }
    }
    
    /// <summary>
    /// Should NOT end with '.asset' because of how Unity
    /// loads things from the Resources directory.
    /// </summary>
    private string ResourcePathForBundle(int index)
    {
        return "StateVarBundles/bundle" + index;
    }
    
    /// <summary>
    /// Meant for use ONLY by the editor
    /// </summary>
    private string AssetPathForBundle(int index)
    {
        return "Assets/Resources/StateVarBundles/bundle" + index + ".asset";
    }
}
