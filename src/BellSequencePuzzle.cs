using System.Collections;
using UnityEngine;

public class BellSequencePuzzle : Puzzle
{
	public BellSequenceBell[] GoalSequence;	/// The order the bells need to be rung in
	public float RingDelay;
	public StateBool[] RequiredVars;	/// The vars that need to be set to run the puzzle at all
	public StateBool CompleteVar;		/// The var that's set when the puzzle is complete
	
	private int m_nProgress;	/// How far has the player made it in the sequence?
	
	protected static BellSequencePuzzle s_CInstance;
	
	public static bool Enabled
	{
		get;
		private set;
	}
	
	private void Awake()
	{
		// A second instance only warns and leaves the first in charge.
		if(s_CInstance != null)
		{
			Debug.LogWarning("An instance of BellSequencePuzzle already exists");
			return;
		}
		
		s_CInstance = this;
		Enabled = true;
		m_nProgress = 0;
	}
	
	public override bool CanBeActive
	{
		get
		{
			// For each var, check that it is set
			foreach(StateBool reqVar in RequiredVars)
			{
				if(reqVar != null && reqVar.Value == false)
				{
					return false;
				}
			}
			// And also check that the complete var is not set
			return CompleteVar == null || !CompleteVar.Value;
		}
	}
	
	/// <summary>
	/// Rings a bell
	/// </summary>
	/// <param name="a_CBell">The bell to ring</param>
	public static void RingBell(BellSequenceBell a_CBell)
	{
		if(Enabled && s_CInstance.Active)
		{
			// Locks input until DelayEnable runs, so rings cannot overlap.
			Enabled = false;
			// Compared against the bell expected at the current progress.
			if(a_CBell == s_CInstance.GoalSequence[s_CInstance.m_nProgress]) // Rung the correct bell
			{
				++s_CInstance.m_nProgress;
			}
			else // Rang an incorrect bell
			{
				a_CBell.Particles.emit = false;
				// A wrong ring clears the particles of every bell rung so far and restarts the
				// sequence.
				for(int i=0; i<s_CInstance.m_nProgress; ++i)
				{
					s_CInstance.GoalSequence[i].Particles.emit = false;
				}
				s_CInstance.m_nProgress = 0;
			}
			s_CInstance.StartCoroutine(s_CInstance.DelayEnable());
		}
		else if(Enabled) // Need to stop the particles
		{
			// The puzzle is enabled but inactive, so the ring is not counted and its particles are
			// stopped.
			a_CBell.Particles.emit = false;
		}
	}
	
	private IEnumerator DelayEnable()
	{
		yield return new WaitForSeconds(RingDelay);
		
		// Completion is checked after the delay so the last ring's effects play first.
		if(m_nProgress >= GoalSequence.Length) // Gone through the whole sequence
		{
			StartCoroutine(OnCompleted());
		}
		Enabled = true;
	}
	
	protected override IEnumerator OnCompleted()
	{
		if(CompleteVar != null)
		{
			CompleteVar.Value = true;
		}
		return base.OnCompleted();
	}
	
	protected override void Update()
	{
		Active = CanBeActive;
		
		base.Update();
	}
	
	public override void Skip()
	{
		if(Enabled)
		{
			StartCoroutine(PlaySkip());
		}
	}
	
	private IEnumerator PlaySkip()
	{
		Enabled = false;
		SkippableLockout.Add();
		// Resumes from the current progress, ringing only the bells that remain.
		while(m_nProgress < GoalSequence.Length)
		{
			GoalSequence[m_nProgress].RingBell();
			yield return new WaitForSeconds(RingDelay);
			++m_nProgress;
		}
		SkippableLockout.Subtract();
		StartCoroutine(OnCompleted());
	}
}
