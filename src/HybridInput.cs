using UnityEngine;

/// <summary>
/// Turns the mouse into the game's input: each frame it casts a ray through the main camera. A press,
/// drag or release goes first to the registered interloper, which swallows it by returning true;
/// else the object hit gets OnInputDown or OnInputUp with the point.
/// </summary>
[AddComponentMenu("Input/Hybrid Input")]
public class HybridInput : MonoBehaviour
{
	private static IInputInterloper s_interloper;
	
	public static GameObject LastHovered { get; private set; }
	public static Vector2 LastInputPosition { get; private set; }
	
	/// <summary>
	/// The interloper gets the input first from now on; null clears it.
	/// </summary>
	public static void RegisterInterloper(IInputInterloper interloper)
	{
		s_interloper = interloper;
	}
	
	protected void Update()
	{
		Camera camera = Camera.main;
		if (!camera)
		{
			return;
		}
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		GameObject hitObject = Physics.Raycast(ray, out hit) ? hit.collider.gameObject : null;
		Vector2 point = ray.origin;
		bool moved = point != LastInputPosition;
		LastHovered = hitObject;
		LastInputPosition = point;
		
		if (Input.GetMouseButtonDown(0))
		{
			if (!(s_interloper != null && s_interloper.InputDown(point, hitObject)) && hitObject)
			{
				hitObject.SendMessage("OnInputDown", point);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (!(s_interloper != null && s_interloper.InputUp(point, hitObject)) && hitObject)
			{
				hitObject.SendMessage("OnInputUp", point);
			}
		}
		else if (Input.GetMouseButton(0) && moved && s_interloper != null)
		{
			s_interloper.InputDrag(point, hitObject);
		}
	}
}
