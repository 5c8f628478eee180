/*
 * Tests screen components built from scratch in a scene, with time driven by Player.Run and UI
 * drawing recorded in Player.Drawn. The video player test follows an unlocked video through the
 * disc-insertion opening, playback, its control buttons and a plain reopening. The other tests
 * cover the task panel's language-dependent text and font, a font switch that chooses by language
 * at activation, and the mask workaround that renders masks through its own camera into a proxy
 * quad and frees these resources when destroyed.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// A clip carrying only a length, so each animation's duration decides when the next step
	/// happens.
	/// </summary>
	static AnimationClip Clip(float length)
	{
		return new AnimationClip { length = length };
	}

	/// <summary>
	/// The entry has a 2 s sound, one sprite frame named "&lt;title&gt; frame" and a 3 s subtitle
	/// track. A null activeVar leaves it unlocked from the start.
	/// </summary>
	static Video Entry(string title, StateBool activeVar)
	{
		return new Video { Title = new TaggedText { text = title }, Sound = new AudioClip { length = 2 }, ActiveVar = activeVar,
			Images = Asset<SpriteSequence>(title, "m_frames", new[] { Asset<SpriteUV>(title + " frame") }), Subtitle = Asset<SubtitledAudio>(title, "m_audio", new AudioClip { length = 3 }) };
	}

	[Fact]
	public void VideoPlayerPlaysNewVideosOnceAndTakesItsControls()
	{
		MainCamera();
		StateBool message = Asset<StateBool>("Message");
		StateBoolArray watched = Asset<StateBoolArray>("Watched");
		States(message, Asset<StateInt>("HOSeed"), watched, Asset<StateString>("Location"));
		GameObject go = Inactive("VideoPlayer");
		go.AddComponent<Animation>();
		SpriteAnimation screen = new GameObject("Screen", typeof(SpriteAnimation)).GetComponent<SpriteAnimation>();
		Sprite off = new GameObject("Off", typeof(Sprite)).GetComponent<Sprite>();
		off.m_spriteUV = Asset<SpriteUV>("Static");
		GameObject effects = new GameObject("Effects");
		GameObject indicator = new GameObject("Indicator");
		// Each of the on and off clips, start and stop delays, and opening clips lasts 0.5 s,
		// while the disc insertion lasts 1 s.
		VideoPlayer player = Add<VideoPlayer>(go, "VideoScreen", new[] { screen }, "OffVideoScreen", off, "Effects", effects, "OnOffAnimation", new GameObject("Power", typeof(Animation)).animation,
			"OnAnimation", Clip(0.5f), "OffAnimation", Clip(0.5f), "VideoStartDelay", 0.5f, "VideoStopDelay", 0.5f, "Videos", new[] { Entry("Intro", null), Entry("Message", message), Entry("Secret", Asset<StateBool>("Secret")) },
			"EntryHeight", 30f, "Indicator", indicator, "IndicatorHeight", 20f, "WatchedVar", watched,
			"DefaultArrangement", Clip(0.1f), "DiscInsertionClip", Clip(1), "NormalOpeningClip", Clip(0.5f), "m_openClip", Clip(0.5f));
		go.SetActive(true);
		Player.Frame();
		// After the first frame only the always-unlocked Intro counts as watched.
		Assert.Equal(new[] { true, false, false }, watched.Value);

		// Unlocking Message moves the indicator at once. The asserts put entry index 1 at -20 and
		// index 0 at 0.
		message.Value = true;
		Assert.Equal(-20, indicator.transform.localPosition.y);
		// An unwatched unlocked video makes opening play the disc insertion clip under a skippable
		// lockout.
		player.Open();
		Player.Run(0.6f);
		Assert.Same(player.DiscInsertionClip, go.animation.clip);
		Assert.True(SkippableLockout.Active);
		// By 2.2 s Message plays with effects, subtitles and its frame shown, and only the two
		// unlocked titles get buttons. By 5.7 s it has ended: the screen is cleared and the off
		// screen shows its static sprite.
		Player.Run(1.6f);
		Assert.True(effects.activeSelf && Subtitles.IsPlaying);
		Assert.Equal("Message frame", screen.GetComponent<Sprite>().GetSpriteUV().name);
		Assert.Equal(new[] { "Button:Intro", "Button:Message" }, Player.Drawn);
		Player.Run(3.5f);
		Assert.False(effects.activeSelf || Subtitles.IsPlaying);
		Assert.Null(screen.GetComponent<Sprite>().GetSpriteUV());
		Assert.Same(off.m_spriteUV, off.GetSpriteUV());

		Player.Click("Intro");
		Assert.Equal(0, indicator.transform.localPosition.y);
		// The controls are placed apart so that each click hits only one of them.
		VideoPlayerControl next = Clickable("Next", 300, 0).AddComponent<VideoPlayerControl>();
		next.gameObject.AddComponent<Animation>();
		next.Function = VideoPlayerControl.ControlFunction.Next;
		VideoPlayerControl stop = Clickable("Stop", 300, 200).AddComponent<VideoPlayerControl>();
		stop.gameObject.AddComponent<Animation>();
		stop.Function = VideoPlayerControl.ControlFunction.Stop;
		// Next moves to Message (indicator -20) and restarts effects.
		Click(next);
		Player.Run(1);
		Assert.Equal(-20, indicator.transform.localPosition.y);
		Assert.True(effects.activeSelf);
		Click(stop);
		// Play is clicked 0.2 s into the stop, and 0.9 s later effects are still off and the
		// screen blank.
		next.Function = VideoPlayerControl.ControlFunction.Play;
		Player.Run(0.2f);
		Click(next);
		Player.Run(0.9f);
		Assert.False(effects.activeSelf);
		Assert.Null(screen.GetComponent<Sprite>().GetSpriteUV());

		// With no unwatched unlocked video left, reopening uses the normal opening clip and takes
		// no lockout.
		player.Close();
		player.Open();
		Player.Run(0.6f);
		Assert.Same(player.NormalOpeningClip, go.animation.clip);
		Assert.False(SkippableLockout.Active);
	}

	[Fact]
	public void TaskDisplayShowsTheQuestTextInTheSubstituteFont()
	{
		LocalText.CurrentLanguage = "Japanese";
		Player.Register("Localization/Japanese", new TextAsset("Find the key\\n now\tKagi"));
		// The substitute's material has a texture so the renderer's texture can show which font
		// was applied.
		Font font = new Font { material = new Material((Shader)null) };
		Font substitute = new Font { material = new Material((Shader)null) { mainTexture = new Texture() } };
		GameObject fonts = Inactive("Fonts");
		Add<FontManager>(fonts, "m_languages", new[] { "Japanese" }, "m_fonts", new[] { font }, "m_substituteFonts", new[] { substitute });
		GameObject quests = Inactive("Quests");
		MetaState meta = Add<MetaState>(quests, "m_stateIDs", new[] { 1, 2 });
		// The texts follow the meta state's index: index 0 maps through the Japanese table to
		// Kagi, and index 1 is empty.
		Add<QuestBar>(quests, "m_texts", new[] { new LinkedTaggedText { text = new TaggedText { text = "Find the key\\n now" } }, new LinkedTaggedText { text = new TaggedText() } });
		TextMesh text = new GameObject("Text", typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
		text.font = font;
		GameObject panel = Inactive("Tasks");
		panel.AddComponent<Animation>();
		AnimationClip[] clips = { Clip(1), Clip(1), Clip(1), Clip(1) };
		TaskDisplay tasks = Add<TaskDisplay>(panel, "TaskText", text, "m_openAnimation", clips[0], "m_openWithTextAnimation", clips[1], "m_closeAnimation", clips[2], "m_closeWithTextAnimation", clips[3]);
		fonts.SetActive(true);
		quests.SetActive(true);
		panel.SetActive(true);

		// Opening with text uses clip 1 and sets ForceHide, and closing uses clip 3 and clears it.
		// The later switch to English leaves the shown text and font unchanged.
		tasks.Open();
		LocalText.CurrentLanguage = "English";
		Assert.True(InventoryTab.ForceHide);
		Assert.Equal("Kagi", text.text);
		Assert.Same(substitute, text.font);
		Assert.Same(substitute.material.mainTexture, text.renderer.material.mainTexture);
		Assert.Same(clips[1], panel.animation.clip);
		tasks.Close();
		Assert.False(InventoryTab.ForceHide);
		Assert.Same(clips[3], panel.animation.clip);

		meta.State = 1;
		// With empty text the plain clips 0 and 2 are used instead.
		tasks.Open();
		Assert.Equal(string.Empty, text.text);
		Assert.Same(clips[0], panel.animation.clip);
		tasks.Close();
		Assert.Same(clips[2], panel.animation.clip);
	}

	[Fact]
	public void FontSwitchFollowsTheCurrentLanguageWhileLocalizationIsOn()
	{
		Font german = new Font { material = new Material((Shader)null) };
		GameObject sign = Inactive("Sign");
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<TextMesh>();
		// Languages and fonts are parallel arrays, with German at index 1.
		Add<LocalFontSwitch>(sign, "m_language", new[] { "French", "German" }, "m_fontSub", new[] { new Font(), german });
		// The copy is activated with localization off and is left without a font. The original,
		// activated with it on, takes the German font and its material, and keeps them after the
		// language changes to English.
		GameObject copy = (GameObject)Object.Instantiate(sign);
		LocalText.CurrentLanguage = "German";
		LocalizationSettings.Mode = LocalizationMode.Off;
		copy.SetActive(true);
		Player.Frame();
		LocalizationSettings.Mode = LocalizationMode.On;
		sign.SetActive(true);
		Player.Frame();
		LocalText.CurrentLanguage = "English";
		Assert.Same(german, sign.GetComponent<TextMesh>().font);
		Assert.Same(german.material, sign.renderer.sharedMaterial);
		Assert.Null(copy.GetComponent<TextMesh>().font);
	}

	[Fact]
	public void KindleMaskRendersItsMasksIntoAProxyAndHidesWithTheGUI()
	{
		GameObject zoomup = new GameObject("Closeup");
		zoomup.layer = 8;
		GameObject frame = new GameObject("Frame", typeof(MeshRenderer));
		frame.transform.localScale = new Vector3(200, 100, 1);
		frame.transform.parent = zoomup.transform;
		GameObject mask = new GameObject("Mask");
		mask.transform.parent = zoomup.transform;
		mask.transform.position = new Vector3(0, 0, -5);
		new GameObject("Edge").transform.parent = mask.transform;
		GameObject workaround = Inactive("Workaround");
		workaround.layer = 8;
		workaround.transform.parent = zoomup.transform;
		// The recursive option moves the mask and its child to layer 16, and the mask is detached
		// from the closeup.
		KindleMaskWorkaround kindle = Add<KindleMaskWorkaround>(workaround, "m_boundingRenderer", frame.renderer, "m_maskObjects", new[] { mask }, "m_changeMaskLayerRecursively", true, "m_additive", true);
		workaround.SetActive(true);
		Player.Frame();

		Assert.Equal(16, mask.transform.GetChild(0).gameObject.layer);
		Assert.Null(mask.transform.parent);
		Camera camera = frame.transform.GetChild(0).camera;
		// From the 200 by 100 frame: orthographic size 50 is half its height and aspect 2 is 200 /
		// 100. The camera sits at z -6 with a far plane of 2, and only layer 16 is rendered.
		Assert.Equal(new[] { 50f, 2f, 7f, 2f }, new[] { camera.orthographicSize, camera.aspect, camera.transform.position.z + 13, camera.farClipPlane });
		Assert.Equal(1 << 16, camera.cullingMask);
		// The render texture is half the frame's size, 100 by 50, and the proxy's corner vertex
		// lies at the half extents.
		Assert.Equal(new[] { 100, 50 }, new[] { camera.targetTexture.width, camera.targetTexture.height });
		MeshRenderer proxy = frame.transform.GetChild(1).GetComponent<MeshRenderer>();
		// The proxy takes the closeup's layer 8 and an additive shader that samples the camera's
		// texture.
		Assert.Equal(8, proxy.gameObject.layer);
		Assert.Equal(new Vector3(100, 50, 0), proxy.GetComponent<MeshFilter>().mesh.vertices[3]);
		Assert.Equal("Hidden/Premultiplied Additive", proxy.material.shader.name);
		Assert.Same(camera.targetTexture, proxy.material.mainTexture);

		// Within 0.04 s of destroying the workaround, the render texture, proxy material and mesh
		// are all released.
		Object.Destroy(workaround);
		Player.Run(0.04f);
		Assert.True(camera.targetTexture == null && proxy.material == null && proxy.GetComponent<MeshFilter>().mesh == null);
		GameObject bare = Inactive("Bare");
		// Without a bounding renderer the workaround still builds its own proxy as its second
		// child, and destroying it frees that material and mesh too.
		Add<KindleMaskWorkaround>(bare, "m_maskObjects", new GameObject[0]);
		bare.SetActive(true);
		Player.Frame();
		MeshRenderer ownProxy = bare.transform.GetChild(1).GetComponent<MeshRenderer>();
		Object[] freed = { ownProxy.material, ownProxy.GetComponent<MeshFilter>().mesh };
		Object.Destroy(bare);
		Player.Run(0.04f);
		Assert.True(freed[0] == null && freed[1] == null);

		GameObject label = Inactive("Label");
		Add<OnGUIText>(label, "m_text", new TaggedText { text = "Zoom" });
		Add<KindleMaskWorkaroundGameGUIItem>(label, "m_renderer", frame.renderer, "m_onGUIText", label.GetComponent<OnGUIText>());
		label.SetActive(true);
		Player.Frame();
		Assert.Contains("Label:Zoom", Player.Drawn);
		// A frame with the GUI hidden disables the frame renderer and leaves the label undrawn,
		// and the renderer stays disabled after the GUI is shown again.
		GameGUIManager.Visible = false;
		Player.Frame();
		GameGUIManager.Visible = true;
		Assert.False(frame.renderer.enabled);
		Assert.DoesNotContain("Label:Zoom", Player.Drawn);
		Player.Frame();
		// Once a load-through fade has started, the renderer is enabled again but the label stays
		// undrawn.
		FullscreenFader.LoadThrough(Color.black, "Next");
		Player.Frame();
		Assert.True(frame.renderer.enabled);
		Assert.DoesNotContain("Label:Zoom", Player.Drawn);
	}
}
