using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu system: a stack of menu states whose top is the current mode (none: in game). In OnGUI
/// it draws each registered module that is active in the current mode, and hands Escape to them.
/// </summary>
[AddComponentMenu("")]
public class SystemGUI : MonoBehaviour
{
	public const float kLayoutWidth = 1024;
	public const float kLayoutHeight = 768;
	
	[SerializeField] protected GUISkin m_skin;
	[SerializeField] protected string m_titleSceneName;
	[SerializeField] protected string m_titleMode = "title";
	
	private static List<string> s_stateStack = new List<string>();
	private static List<SystemGUIModule> s_modules = new List<SystemGUIModule>();
	protected static SystemGUI s_instance;
	
	public static GUIStyle LocalLabelStyle { get { return FontManager.MakeSubstituteStyle("label"); } }
	public static GUIStyle LocalButtonStyle { get { return FontManager.MakeSubstituteStyle("button"); } }
	
	public static string GetCurrentMode()
	{
		return s_stateStack.Count > 0 ? s_stateStack[s_stateStack.Count - 1] : null;
	}
	
	public static void PushState(string state)
	{
		s_stateStack.Add(state);
	}
	
	public static void PopState()
	{
		if (s_stateStack.Count > 0)
		{
			s_stateStack.RemoveAt(s_stateStack.Count - 1);
		}
	}
	
	/// <summary>
	/// Replaces the stack with these states, the last on top; none leaves the player in game.
	/// </summary>
	public static void SetStateStack(params string[] states)
	{
		s_stateStack = new List<string>(states);
	}
	
	public static string GetTitleSceneName()
	{
		return s_instance.m_titleSceneName;
	}
	
	/// <summary>
	/// Saves the current profile and sets the stack for the title menu.
	/// </summary>
	public static void OnExitToTitle()
	{
		ProfileManager.CurrentProfile.Save();
		SetStateStack(s_instance.m_titleMode);
	}
	
	/// <summary>
	/// Opens an area, a flexible space and a vertical group of that width, which
	/// EndFlexibleCenteredBox closes in that order.
	/// </summary>
	public static void StartFlexibleCenteredBox(float width)
	{
		GUILayout.BeginArea(new Rect((kLayoutWidth - width) / 2, 0, width, kLayoutHeight));
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical(GUILayout.Width(width));
	}
	
	public static void EndFlexibleCenteredBox()
	{
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}
	
	public static void RegisterModule(SystemGUIModule module)
	{
		s_modules.Add(module);
	}
	
	public static void UnregisterModule(SystemGUIModule module)
	{
		s_modules.Remove(module);
	}
	
	private static SystemGUIModule[] ActiveModules()
	{
		string mode = GetCurrentMode();
		return s_modules.FindAll(m => Array.IndexOf(m.ActiveModes, mode) >= 0).ToArray();
	}
	
	protected void Awake()
	{
		s_instance = this;
	}
	
	protected void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			foreach (SystemGUIModule module in ActiveModules())
			{
				module.HandleEscape();
			}
		}
	}
	
	protected void OnGUI()
	{
		if (m_skin)
		{
			GUI.skin = m_skin;
		}
		foreach (SystemGUIModule module in ActiveModules())
		{
			module.DrawGUI();
		}
	}
}
