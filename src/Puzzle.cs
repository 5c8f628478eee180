using System.Collections;
using UnityEngine;

/// <summary>
/// A puzzle of a scene: it takes the player's moves while Active, and once completed it ends and
/// stays inactive. Skip completes it.
/// </summary>
public abstract class Puzzle : MonoBehaviour
{
	public bool Active { get; protected set; }
	
	public bool Completed { get; private set; }
	
	public virtual bool CanBeActive
	{
		get { return !Completed; }
	}
	
	protected virtual void Update()
	{
		if (Completed)
		{
			Active = false;
		}
	}
	
	public virtual void Skip()
	{
		StartCoroutine(OnCompleted());
	}
	
	protected virtual IEnumerator OnCompleted()
	{
		Completed = true;
		Active = false;
		yield break;
	}
}
