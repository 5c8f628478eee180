// Stand-in for the Unity engine: renderers, cameras and animations are plain holders; nothing draws.
namespace UnityEngine
{
	public class Renderer : Component
	{
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Player.s_objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.camera);
				return go ? go.camera : null;
			}
		}

		/// <summary>The ray from a screen point, for an orthographic camera: it looks along z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0) * unitsPerPixel;
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}
	}

	public class Animation : Behaviour
	{
	}

	public class Material : Object
	{
	}
}
