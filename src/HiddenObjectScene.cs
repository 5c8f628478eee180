using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hidden-object scene: the objects to find. Each is found once; finding the last completes the
/// scene.
/// </summary>
[AddComponentMenu("Activity/Hidden Object Scene/Hidden Object Scene")]
public class HiddenObjectScene : MonoBehaviour
{
	[SerializeField] protected List<HiddenObject> m_objects = new List<HiddenObject>();
	[SerializeField] protected StateBool m_completeVar;
	
	protected static HiddenObjectScene s_instance;
	
	/// <summary>
	/// A listed object leaves the list and plays its animation; an object not listed, or found
	/// already, does nothing.
	/// </summary>
	public static void GetObject(HiddenObject obj)
	{
		if (s_instance.m_objects.Remove(obj))
		{
			obj.animation.Play();
			if (s_instance.m_objects.Count == 0)
			{
				s_instance.m_completeVar.Value = true;
			}
		}
	}
	
	protected void Awake()
	{
		s_instance = this;
	}
}
