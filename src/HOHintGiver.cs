using UnityEngine;

/// <summary>
/// Gives hints in a hidden-object scene; InstanceCount counts those alive.
/// </summary>
[AddComponentMenu("Activity/Hidden Object Scene/Hint Giver")]
public class HOHintGiver : MonoBehaviour
{
	public static int InstanceCount { get; private set; }
	
	protected void Awake()
	{
		InstanceCount++;
	}
	
	protected void OnDestroy()
	{
		InstanceCount--;
	}
}
