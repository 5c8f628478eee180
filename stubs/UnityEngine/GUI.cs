// Stand-in for the Unity engine: immediate-mode GUI. Nothing draws: each call made in OnGUI is
// recorded in draw order with its text, for the host to read and click.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static List<string> s_drawn = new List<string>();
		internal static List<string> s_lastPass = new List<string>();
		static int s_depth;

		internal static void BeginPass()
		{
			s_drawn = new List<string>();
			s_depth = 0;
		}

		internal static void EndPass()
		{
			s_lastPass = s_drawn;
			if (s_depth != 0)
			{
				Debug.LogError("GUI Error: You are pushing more GUIClips than you are popping. Make sure they are balanced.");
			}
		}

		internal static void Reset()
		{
			s_drawn = new List<string>();
			s_lastPass = new List<string>();
		}

		internal static void Record(string kind, string text = null, int depthChange = 0)
		{
			s_drawn.Add(text == null ? kind : kind + ":" + text);
			s_depth += depthChange;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			GUI.Record("Label", text);
		}

		public static void BeginHorizontal()
		{
			GUI.Record("BeginHorizontal", null, 1);
		}

		public static void EndHorizontal()
		{
			GUI.Record("EndHorizontal", null, -1);
		}
	}
}
