// Stand-in for the Unity engine: immediate-mode GUI. Nothing draws: each call made in OnGUI is
// recorded in draw order with its text ("Button:Play"; in a style of its own "Button[Big]:Play"),
// and the control the host clicked before the frame answers as clicked (a button true, a toggle its
// flipped value), as the slider the host moved answers with its new value.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static List<string> s_drawn = new List<string>();
		internal static List<string> s_lastPass = new List<string>();
		internal static int s_click = -1;
		internal static int s_slide = -1;
		internal static float s_slideValue;
		static int s_control;
		static int s_slider;
		static int s_depth;
		static GUISkin s_skin;

		public static Matrix4x4 matrix { get; set; }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", text, 0, style);
		}

		public static GUISkin skin
		{
			// Unity's default skin carries the built-in styles, but this stub creates a blank skin
			// with no custom styles the first time the skin is read.
			get { return s_skin ?? (s_skin = ScriptableObject.CreateInstance<GUISkin>()); }
			set { s_skin = value; }
		}

		internal static void BeginPass()
		{
			s_drawn = new List<string>();
			s_control = 0;
			s_slider = 0;
			s_depth = 0;
		}

		internal static void EndPass()
		{
			s_lastPass = s_drawn;
			s_click = -1;
			s_slide = -1;
			if (s_depth != 0)
			{
				Debug.LogError("GUI Error: You are pushing more GUIClips than you are popping. Make sure they are balanced.");
			}
		}

		internal static void Reset()
		{
			s_drawn = new List<string>();
			s_lastPass = new List<string>();
			s_click = -1;
			s_slide = -1;
			s_skin = null;
		}

		internal static void Record(string kind, string text = null, int depthChange = 0, GUIStyle style = null)
		{
			if (style != null && !string.IsNullOrEmpty(style.name) && style.name != kind.ToLower())
			{
				kind += "[" + style.name + "]";
			}
			s_drawn.Add(text == null ? kind : kind + ":" + text);
			s_depth += depthChange;
		}

		/// <summary>Records a control and tells whether the host clicked it.</summary>
		internal static bool Control(string kind, string text, GUIStyle style = null)
		{
			Record(kind, text, 0, style);
			return s_control++ == s_click;
		}

		/// <summary>Records a slider and answers the value the host moved it to, else its own.</summary>
		internal static float Slider(float value, float leftValue, float rightValue)
		{
			Record("Slider", value.ToString());
			return s_slider++ == s_slide ? Mathf.Clamp(s_slideValue, leftValue, rightValue) : value;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Control("Button", text, style);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("Label", text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("Label", text, 0, style);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Control("Button", text, style);
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return GUI.Slider(value, leftValue, rightValue);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Control(value ? "Toggle on" : "Toggle off", text) ? !value : value;
		}

		public static void Space(float pixels)
		{
			GUI.Record("Space");
		}

		public static void FlexibleSpace()
		{
			GUI.Record("FlexibleSpace");
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
			GUI.Record("BeginHorizontal", null, 1);
		}

		public static void EndHorizontal()
		{
			GUI.Record("EndHorizontal", null, -1);
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
			GUI.Record("BeginVertical", null, 1);
		}

		public static void EndVertical()
		{
			GUI.Record("EndVertical", null, -1);
		}

		public static void BeginArea(Rect screenRect)
		{
			GUI.Record("BeginArea", null, 1);
		}

		public static void EndArea()
		{
			GUI.Record("EndArea", null, -1);
		}

		public static GUILayoutOption Width(float width)
		{
			// The width is ignored: the option is empty and no layout is worked out, unlike
			// Unity's, which carries the width.
			return new GUILayoutOption();
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public Font font;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			font = other.font;
		}
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>The style of that name, or a blank one.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			// For an unknown name, Unity warns that the style cannot be found and returns an empty
			// style. This stub warns of nothing and returns a new blank style with the asked-for
			// name, so Record tags the control with that name.
			return System.Array.Find(customStyles, s => s.name == styleName) ?? new GUIStyle { name = styleName };
		}
	}

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Unity's matrix holds all sixteen entries, but this one keeps only the scale it was built
		/// from.
		/// </summary>
		public Vector3 scale;

		public static Matrix4x4 Scale(Vector3 scale)
		{
			return new Matrix4x4 { scale = scale };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
