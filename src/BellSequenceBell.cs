using UnityEngine;

public class BellSequenceBell : MonoBehaviour
{
	public SpriteAnimation RingAnim;	/// The animation to play when the bell is rung
	public AudioClip RingSound;			/// The sound to play when the bell is rung
	public StateBool ActiveVar;			/// If set, bell can only be rung when this is set
	public ParticleEmitter Particles;	/// Particles that flare up when the bell is rung

	public void OnInputDown()
	{
		// Input is ignored while the puzzle waits out RingDelay after a ring.
		if(BellSequencePuzzle.Enabled)
		{
			if(ActiveVar == null || ActiveVar.Value)
			{
				RingBell();
				BellSequencePuzzle.RingBell(this);
			}
		}
	}
	
	/// <summary>
	/// Rings the bell and plays effects
	/// </summary>
	public void RingBell()
	{
		if(RingSound != null)
		{
			AudioManager.PlaySFX(RingSound);
		}
		RingAnim.Play();
		// Particles stay on; the puzzle turns them off on a wrong ring.
		Particles.emit = true;
	}
}
