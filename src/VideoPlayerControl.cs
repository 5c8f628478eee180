using UnityEngine;

/// <summary>
/// Clickable control mapping one physical button to a static VideoPlayer call.
/// </summary>
public class VideoPlayerControl : MonoBehaviour
{
	public enum ControlFunction
	{
		Play,
		Stop,
		Next,
		Prev,
	}
	
	//if you need to do something more specific, send a message to eg this gameobject...
	public ControlFunction Function;			//indicates the function for this control
	public AudioClip PressSFX;					//click sound for this control
	
	//after clicking, do an action
	public void OnInputDown()
	{
		//trigger button animation, start audio
		animation.Play();
		AudioManager.PlaySFX(PressSFX);
		
		//and execute control function
		switch(Function)
		{
			// Null plays the entry currently selected in the list.
			case ControlFunction.Play:	VideoPlayer.Play(null); break;
			case ControlFunction.Stop:	VideoPlayer.Stop(); break;
			case ControlFunction.Next:	VideoPlayer.Next(); break;
			case ControlFunction.Prev:	VideoPlayer.Prev(); break;
		}
	}
}
