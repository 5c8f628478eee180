using UnityEngine;

/// <summary>
/// Gets the input before the objects under it do, while HybridInput has it registered; returning
/// true swallows the input.
/// </summary>
public interface IInputInterloper
{
	bool InputDown(Vector2 inputPosition, GameObject hitObject);
	bool InputDrag(Vector2 inputPosition, GameObject hitObject);
	bool InputUp(Vector2 inputPosition, GameObject hitObject);
}
