// Stand-in for the Unity engine: renderers, cameras and animations are plain holders; nothing draws.
namespace UnityEngine
{
	public class Renderer : Component
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Animation : Behaviour
	{
	}

	public class Material : Object
	{
	}
}
