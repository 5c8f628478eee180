// Stand-in for the Unity engine: colliders and rays for input. A ray is cast along z and hits the
// colliders whose bounds hold its x and y, nearest first; layer 2 (Ignore Raycast) is left out.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size / 2; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size)); }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				float diameter = 2 * radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
				return new Bounds(transform.position + Vector3.Scale(scale, center), new Vector3(diameter, diameter, diameter));
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Player.s_objects)
			{
				if (go.layer == 2 || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Collider c in go.GetComponents<Collider>())
				{
					Bounds b = c.bounds;
					// Each collider is tested as its axis-aligned box and ray.direction is never
					// read. A rotated box or the corners around a sphere still hit here, unlike
					// Unity, which tests the true shape along the ray.
					bool inside = c.enabled && Mathf.Abs(ray.origin.x - b.center.x) <= b.extents.x && Mathf.Abs(ray.origin.y - b.center.y) <= b.extents.y;
					if (inside && b.center.z >= ray.origin.z && (hit.collider == null || b.center.z < hit.point.z))
					{
						hit.collider = c;
						hit.point = new Vector3(ray.origin.x, ray.origin.y, b.center.z);
					}
				}
			}
			return hit.collider != null;
		}
	}
}
