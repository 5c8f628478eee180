using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One playable entry; a null ActiveVar makes the entry always available.
/// </summary>
[Serializable]
public class Video
{
	//textual name of the video/title
	public TaggedText Title;  
	//sound simulating the read in of the data
	public AudioClip Sound;	 
	//Sequence of Images playing the and
	public SpriteSequence Images;
	//Subtitle of the video
	public SubtitledAudio Subtitle;
	//When is Title available for playback
	public StateBool ActiveVar;
	//SFX while playing the video
	public Animation SFXAnimation;
}

//class VideoPlayer: an interactive MenuElement that allows playing back SpriteAnims on an in-game screen
//Inspired by the BURN:CYCLE Time Slot video playback.
public class VideoPlayer : MenuElement, IStateListener
{
	/// <summary>
	/// Singleton video screen; the static Play, Stop, Next and Prev calls all act on the first
	/// instance to run Awake.
	/// </summary>
	public SpriteAnimation[]	VideoScreen;		//the screen on which the video and audio will be played
	public Sprite				OffVideoScreen;		//the screen when it is turned off	
	public GameObject			Effects;			//Effects when the sequence is played
	public Animation			OnOffAnimation;		//animation played when the screen will be turned on or off
	public AnimationClip		OnAnimation;		//reference to the animation clip for turning the screen and sound On
	public AnimationClip		OffAnimation;		//turning the screen and sound off
	public float 				VideoStartDelay;	//after a video is started, there is a delay to let the sprite be shown
	public float				VideoStopDelay;		//and there is one for the sprite to really get stopped
	public AudioClip			StandardOnSFX;		//when the Video player gets turned on, currently the same sound as the movie clip 
	public AudioClip			StandardOffSFX;		//when the Video player gets turned off
	public Video[]				Videos;				//List of video items that can be used here
	public Vector2				FirstEntry;			//Upper left corner of the list GUI
	public float				EntryHeight;		//Height of a list item
	public GUISkin				Skin;				//invisible labels for hooking on the list GUI
	public string				Style;				//Style for Labels
	
	//support to keep track of selected Video
	public GameObject	Indicator;
	public float		IndicatorHeight;
	
	// Whether or not the player has launched this video before
	public StateBoolArray WatchedVar;
	
	public AnimationClip DefaultArrangement;	// Generic setup and orientation for the video player controls	
	public AnimationClip DiscInsertionClip;		// Plays when we are popping in a video for the first time
	public AnimationClip NormalOpeningClip;		// Plays for all other times
	
	public Animation TutorialAnimation;		// Instructions on interaction	
	
	private	bool				m_bListVisible;
	private	bool				m_bStop;
	private	bool				m_bStopRequested;					//set by Stop, read by the running video
	private SpriteUV			m_CScreenOffUV;
	private int					m_nCurrentVideo;
	private Vector3				m_vIndicatorStartPosition;
	private AudioSource			m_CSource;							//the current AudioSource of the played video
		
	protected static VideoPlayer s_CInstance = null;	//singleton support:   it is OK to only have one instance of the VideoPlayer
		
	//if needed we can instantiate more instances, see how VideoPlayer.Play works for more on this .
	//make sure we're the only instance
	override protected void Awake()
	{
		base.Awake();
		// A second instance logs an error and leaves the rest of Awake undone, so its fields stay
		// uninitialised.
		if (s_CInstance != null)
		{
			Debug.LogError("An instance of VideoPlayer already exists");
			return;
		}
		// otherwise us
		s_CInstance = this;
		// Serves as the "idle" flag: PlayInternal refuses to start unless it is true.
		m_bStop = true;						//animation won't play before video player is turned on
		m_CScreenOffUV = OffVideoScreen.m_spriteUV;	//save the UV for the off video screen
		Effects.SetActive(false);
		m_vIndicatorStartPosition = Indicator.transform.localPosition;
		m_nCurrentVideo = 0;				//start with Video 0
		UpdateIndicator();
		m_bListVisible = false;	
		m_CSource = null;
	}
	
	override protected void Start()
	{
		base.Start();
		
		OnStateChange();
		
		// Subscribing makes OnStateChange run whenever an entry's availability changes.
		for (int i = 0; i < Videos.Length; ++i)
		{
			if (Videos[i].ActiveVar != null)
			{
				StateManager.Subscribe(Videos[i].ActiveVar, this);
			}
			
			// If we haven't specified which ones we've watched, then it will disable this whole mechanic by auto-watching.
			if( WatchedVar != null )
				WatchedVar.Value[i] = WatchedVar.Value[i] || Videos[i].ActiveVar == null;
		}		
	}
	
	protected void OnDestroy()
	{
		// Unsubscribe from state changes
		foreach (Video v in Videos)
		{
			if (v.ActiveVar != null)
			{
				StateManager.Unsubscribe(v.ActiveVar, this);
			}
		}
	}
	
	/// <summary>
	/// Also called from Start, before the subscriptions and auto-watching below.
	/// </summary>
	public void OnStateChange()
	{
		// Make sure we are the right size
		if( WatchedVar != null && WatchedVar.Value.Length != Videos.Length )
			WatchedVar.Value = new bool[Videos.Length];
		
		// find first enabled video
		for (int i = 0; i < Videos.Length; ++i)
		{
			// Selects the first available entry not yet watched; if none exists the selection
			// stays where it was.
			if (Videos[i].ActiveVar != null && Videos[i].ActiveVar.Value &&
				WatchedVar != null && !WatchedVar.Value[i])
			{
				m_nCurrentVideo = i;
				UpdateIndicator();
				break;
			}
		}
	}
	
	//start playing the video
	public static void Play(Video a_CVideo = null)	//an instance is needed here for starting an external instance's play
	{
		if (s_CInstance == null)
		{
			Debug.LogError("No video player to play video");
			return;
		}
		
		//if no video is given use the one selected by the GUI list
		s_CInstance.StartCoroutine(s_CInstance.PlayInternal(a_CVideo == null ? s_CInstance.Videos[s_CInstance.m_nCurrentVideo] : a_CVideo));
	}
	
	private void CloseTutorial()
	{
		if (TutorialAnimation != null)
		{
			foreach (Transform t in TutorialAnimation.transform)
			{
				if (t.renderer != null)
				{
					t.renderer.enabled = false;
				}
			}
		}
	}
	
	IEnumerator PlayInternal(Video a_CVideo)
	{
		// Only one playback at a time; a call made while playing does nothing rather than
		// queueing.
		if (!m_bStop)
			yield break;	//another video is currently running
		
		CloseTutorial();
		
		m_bStop = false;	//let the video run
		m_bStopRequested = false;
		
		//start with audio and video
		AudioManager.PlaySFX(StandardOnSFX);									
		OnOffAnimation.clip = OnAnimation;
		OnOffAnimation.Play();
		
		//the screen physically needs a bit time to get turned on
		yield return new WaitForSeconds(VideoStartDelay);
		
		for (int i = 0; i < VideoScreen.Length; i++)
		{
			//let the screen display the video
			VideoScreen[i].m_sequence = a_CVideo.Images;
			VideoScreen[i].Play();
		}
		
		//if a video has an audio, play it
		if (a_CVideo.Sound != null)
		{
			m_CSource = AudioManager.PlaySFX(a_CVideo.Sound);
		}
		
		Effects.SetActive(true);
		
		//start the subtitle with the video
		Subtitles.PlaySubtitle(a_CVideo.Subtitle);
		
		//countdown of the subtitles playalble length
		float l_fWaitCounter = 0.0f;
		while (!m_bStopRequested && l_fWaitCounter < a_CVideo.Subtitle.Duration())
		{
			// Stop() only sets m_bStopRequested, so it takes effect here on the next frame and then
			// shuts down through StopInternal.
			yield return 1;
			l_fWaitCounter += Time.deltaTime;
		}
		
		// Play the tutorial animation
		if (!SkippableLockout.Active && TutorialAnimation != null)
		{
			TutorialAnimation.Play();
		}
		
		//when the counter is reached or someone stops the video, shutdown
		yield return StartCoroutine(StopInternal());
	}
	
	/// <summary>
	/// Turn-off sequence; m_bStop is set only at the end, so a new video cannot start during the
	/// turn-off delay.
	/// </summary>
	public IEnumerator StopInternal()
	{
		//stop all playing sounds and video and subs
		AudioManager.PlaySFX(StandardOffSFX);
		if (m_CSource != null)
		{
			m_CSource.Stop();
		}
		Subtitles.HaltSubtitle();
		
		Effects.SetActive(false);
		//the turning off animation
		OnOffAnimation.clip = OffAnimation;
		OnOffAnimation.Play();
		
		//physical delay for turning it off completely
		yield return new WaitForSeconds(VideoStopDelay);
		
		//finally stop displaying Video and display the screen off
		for (int i = 0; i < VideoScreen.Length; i++)
		{
			VideoScreen[i].Stop();
			// Clears each screen's UV so the off-screen sprite below is what remains visible.
			VideoScreen[i].GetComponent<Sprite>().SetSpriteUV(null);
		}
		OffVideoScreen.SetSpriteUV(m_CScreenOffUV);
		
		//ready for next run
		m_bStop = true;
	}
	
	//calls the auxilliary function for stopping the video
	public static void Stop()
	{
		if (s_CInstance == null)
		{
			Debug.LogError("No video player to stop video");
			return;
		}
		
		s_CInstance.m_bStopRequested = true;
	}
	
	// find the next available video
	public static void Next()
	{
		if (s_CInstance == null)
		{
			Debug.LogError("No video player to change to next video");
			return;
		}
		
		// Skips unavailable entries; at the end of the list nothing changes and nothing plays.
		for (int i = s_CInstance.m_nCurrentVideo+1; i < s_CInstance.Videos.Length; ++i)
		{
			if (s_CInstance.Videos[i].ActiveVar == null || s_CInstance.Videos[i].ActiveVar.Value)
			{
				s_CInstance.m_nCurrentVideo = i;
				s_CInstance.UpdateIndicator();
				// Ignored by PlayInternal if a video is still running, although the selection has
				// already moved.
				s_CInstance.StartCoroutine(s_CInstance.PlayInternal(s_CInstance.Videos[s_CInstance.m_nCurrentVideo]));
				break;
			}
		}
	}
	
	// find the previous available video
	public static void Prev()
	{
		if (s_CInstance == null)
		{
			Debug.LogError("No video player to change to previous video");
			return;
		}
		
		for (int i = s_CInstance.m_nCurrentVideo-1; i >= 0; --i)
		{
			if (s_CInstance.Videos[i].ActiveVar == null || s_CInstance.Videos[i].ActiveVar.Value)
			{
				s_CInstance.m_nCurrentVideo = i;
				s_CInstance.UpdateIndicator();
				s_CInstance.StartCoroutine(s_CInstance.PlayInternal(s_CInstance.Videos[s_CInstance.m_nCurrentVideo]));
				break;
			}
		}
	}
	
	//move indicator to the selected Video
	private void UpdateIndicator()
	{
		// Entry n sits n*IndicatorHeight below the start, e.g. entry 2 with height 20 is 40 units
		// down.
		Indicator.transform.localPosition = m_vIndicatorStartPosition + Vector3.down * m_nCurrentVideo * IndicatorHeight;
	}
	
	//interactivility for the menu
	override protected IEnumerator PlayOpen()
	{
		m_bListVisible = false;
		
		// Untwist
		animation.clip = DefaultArrangement;
		animation.Play();
		
		// Open the player screen too
		StartCoroutine(base.PlayOpen());
		
		//reset effects
		Effects.SetActive(false);
		CloseTutorial();
		
		// Wait for just a bit while the machine opens
		yield return new WaitForSeconds(OpenTime);
		
		// If we haven't watched it before, play the video
		if (WatchedVar != null && !WatchedVar.Value[m_nCurrentVideo])
		{
			// suspend input while we play back the video
			SkippableLockout.Add();
			
			// Put in the disc
			animation.clip = DiscInsertionClip;
			animation.Play();
			
			// Wait for the disc to spin out and back in
			yield return new WaitForSeconds(animation.clip.length);
			// Now that it's in, try playing the video
			SkippableLockout.Subtract();
			
			// Marked watched before playing, so closing mid-video does not replay it next time.
			WatchedVar.Value[m_nCurrentVideo] = true;
			Play(Videos[m_nCurrentVideo]);
		}
		else
		{
			// Do a normal opening animation
			animation.clip = NormalOpeningClip;
			animation.Play();
			
			// Wait for open animation to complete
			yield return new WaitForSeconds(animation.clip.length);						
		}
		
		//list is visible
		m_bListVisible = true;
	}
	
	//exit strategy for the Video Player
	override protected IEnumerator PlayClose()
	{
		//no interaction
		m_bListVisible = false;
		
		//also stop playing any movie
		Stop();
		
		// Turn it off and play the close
		yield return StartCoroutine(base.PlayClose());
	}
	
	//List of the Videos that can be played back
	public void OnGUI()
	{
		// Scales the fixed-size layout to the current screen.
		GUI.matrix = Screenx.AdjustedMatrix;
		
		if (m_bListVisible)
		{
			GUI.skin = Skin;
			
			//list entries
			Rect rPos = new Rect(FirstEntry.x, FirstEntry.y, 300, EntryHeight);   //entry size and spacing
			
			// Unavailable entries keep their slot, so rows line up with the indicator positions.
			for (int i = 0; i < Videos.Length; i++)
			{
				if (Videos[i].ActiveVar == null || Videos[i].ActiveVar.Value)
				{
					//clicking a label selects it
					if (GUI.Button(rPos, LocalText.Get(Videos[i].Title.text), FontManager.MakeSubstituteStyle(Style)))
					{
						m_nCurrentVideo = i;
						UpdateIndicator();
					}
				}
				
				// move down by entry height
				rPos.y += EntryHeight;
			}

		}
	}
}
