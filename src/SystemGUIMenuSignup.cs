using System;

/// <summary>
/// The menu a button signs up to, and where among its buttons it is drawn.
/// </summary>
[Serializable]
public class SystemGUIMenuSignup
{
	public SystemGUIMenu menu;
	public int drawOrder;
}
