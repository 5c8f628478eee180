using System;

/// <summary>
/// The action queue a ClickLauncher starts in one meta state.
/// </summary>
[Serializable]
public class LaunchInfo : IMetaStateLinked
{
	public ActionQueue actionQueue;
	
	private int m_stateID;
	
	public int StateID
	{
		get { return m_stateID; }
		set { m_stateID = value; }
	}
}
