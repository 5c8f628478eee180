using UnityEngine;

/// <summary>
/// The scene's node: one in each scene, named after it. The node loaded last is the current one.
/// </summary>
[AddComponentMenu("")]
public class Node : MonoBehaviour
{
	[SerializeField] protected string m_nodeName;
	
	protected static Node s_currentNode;
	
	public static Node CurrentNode
	{
		get { return s_currentNode; }
	}
	
	public string NodeName
	{
		get { return m_nodeName; }
	}
	
	public static void LoadNode(string nodeName)
	{
		SceneLoader.LoadSceneThroughBlack(nodeName);
	}
	
	protected void Awake()
	{
		s_currentNode = this;
	}
	
	/// <summary>
	/// Records the scene as the profile's location, where Play resumes. The title and upsell scenes
	/// are no places to resume.
	/// </summary>
	protected void Start()
	{
		if (m_nodeName != SystemGUI.GetTitleSceneName() && m_nodeName != UpsellScreen.SceneName)
		{
			StateManager.CurrentLocationVar().Value = m_nodeName;
		}
	}
}
