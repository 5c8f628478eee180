// Stand-in for the Unity engine: input as the host gives it.
namespace UnityEngine
{
	public static class Input
	{
		internal static void EndFrame()
		{
		}

		internal static void Reset()
		{
		}
	}
}
