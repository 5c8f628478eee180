using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the actions on its object in order, each to its end before the next.
/// </summary>
[AddComponentMenu("Game Building/Action Queue")]
public class ActionQueue : MonoBehaviour
{
	public void StartActionQueue()
	{
		StartCoroutine(RunActions());
	}
	
	private IEnumerator RunActions()
	{
		foreach (QueuedAction action in GetComponents<QueuedAction>())
		{
			yield return StartCoroutine(action.Run());
		}
	}
}
