// Stand-in for the Unity engine: time, randomness, logging, resources and the application. Time
// moves only with the frames the Player runs; Random is seeded and repeatable.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_time;
		internal static float s_deltaTime;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		/// <summary>
		/// Unity gives wall-clock time here, independent of frames, but this stub returns game
		/// time, so it stands still between frames just as Time.time does.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_time; } }
	}

	public static class Random
	{
		internal static System.Random s_random = new System.Random(0);

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// Unity's float Range can return max, but NextDouble stays below 1, so max itself
			// never comes out here: Range(0, 1) never gives 1.
			return min + (float)s_random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null)
		{
			Write(string.Empty + message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			LogError(e);
		}

		static void Write(string line)
		{
			Player.s_log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Resources
	{
		/// <summary>What the host registered under the path, or null.</summary>
		public static Object Load(string path, Type type = null)
		{
			Object found;
			Player.s_resources.TryGetValue(path, out found);
			return found != null && (type == null || type.IsInstanceOfType(found)) ? found : null;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// Unity's platform is read-only and reports the real device, but the host may set it here.
		/// </summary>
		public static RuntimePlatform platform { get; set; }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get; set; }
		public static string loadedLevelName { get; internal set; }

		static Application()
		{
			Reset();
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-player");
			loadedLevelName = string.Empty;
		}

		/// <summary>The level loads at the end of the frame, as in Unity.</summary>
		public static void LoadLevel(string name)
		{
			Player.s_pendingLevel = name;
		}

		public static void Quit()
		{
			Player.Quit();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type[] m_types;

		public RequireComponent(Type type, Type type2 = null)
		{
			m_types = type2 == null ? new Type[] { type } : new Type[] { type, type2 };
		}
	}
}
