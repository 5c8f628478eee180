// Stand-in for the Unity engine: input as the host gives it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keysDown.Contains(key);
		}

		internal static void EndFrame()
		{
			s_keysDown.Clear();
		}

		internal static void Reset()
		{
			s_keysDown.Clear();
		}
	}
}
