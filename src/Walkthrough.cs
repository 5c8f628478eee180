using UnityEngine;

/// <summary>
/// The walkthrough panel: open while its object is active.
/// </summary>
public class Walkthrough : MonoBehaviour
{
	protected static Walkthrough s_open;
	
	/// <summary>
	/// Closes the walkthrough if one is open.
	/// </summary>
	public static void Close()
	{
		if (s_open)
		{
			s_open.gameObject.SetActive(false);
		}
	}
	
	protected void OnEnable()
	{
		s_open = this;
	}
	
	protected void OnDisable()
	{
		if (s_open == this)
		{
			s_open = null;
		}
	}
}
