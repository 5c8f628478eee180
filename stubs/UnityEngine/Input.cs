// Stand-in for the Unity engine: input as the host gives it: the mouse position and button 0, and
// keys pressed for one frame.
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
		internal static Vector3 s_mousePosition;
		internal static bool s_button, s_buttonDown, s_buttonUp;

		public static Vector3 mousePosition { get { return s_mousePosition; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keysDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_button;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_buttonDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_buttonUp;
		}

		internal static void EndFrame()
		{
			s_keysDown.Clear();
			s_buttonDown = s_buttonUp = false;
		}

		internal static void Reset()
		{
			EndFrame();
			s_button = false;
			s_mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768 here, unlike Unity, which reports the real window or
		/// display.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool showCursor { get; set; } = true;
	}
}
