using System.Collections;
using UnityEngine;

/// <summary>
/// One action of the ActionQueue on the same object.
/// </summary>
public abstract class QueuedAction : MonoBehaviour
{
	public abstract IEnumerator Run();
}
