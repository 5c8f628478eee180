using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A menu of buttons that other components sign up with AddButton. It draws them in draw order, in
/// a centred box, while one of its modes is current.
/// </summary>
public class SystemGUIMenu : SystemGUIModule
{
	[SerializeField] protected string[] m_activeModes = new string[0];
	[SerializeField] protected float m_width = 300;
	
	private List<KeyValuePair<int, Action>> m_buttons = new List<KeyValuePair<int, Action>>();
	
	public override string[] ActiveModes { get { return m_activeModes; } }
	
	/// <summary>
	/// The button function is called inside OnGUI to draw the button and act on its click. Buttons of
	/// the same draw order keep the order they signed up in.
	/// </summary>
	public void AddButton(Action button, int drawOrder)
	{
		int index = m_buttons.FindIndex(b => b.Key > drawOrder);
		m_buttons.Insert(index < 0 ? m_buttons.Count : index, new KeyValuePair<int, Action>(drawOrder, button));
	}
	
	public override void DrawGUI()
	{
		SystemGUI.StartFlexibleCenteredBox(m_width);
		foreach (KeyValuePair<int, Action> button in m_buttons.ToArray())
		{
			button.Value();
		}
		SystemGUI.EndFlexibleCenteredBox();
	}
}
