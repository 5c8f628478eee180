using UnityEngine;

/// <summary>
/// A screen of the menu system. SystemGUI draws it while the current mode is one of its
/// ActiveModes, and hands it Escape then; it is registered while enabled.
/// </summary>
public abstract class SystemGUIModule : MonoBehaviour
{
	public abstract string[] ActiveModes { get; }
	
	public abstract void DrawGUI();
	
	public virtual void HandleEscape()
	{
	}
	
	protected virtual void OnEnable()
	{
		SystemGUI.RegisterModule(this);
	}
	
	protected virtual void OnDisable()
	{
		SystemGUI.UnregisterModule(this);
	}
}
