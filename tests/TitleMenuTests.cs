/*
 * Drives the title menu's screens through scripted frames, clicks and key presses, then checks
 * what is drawn, which GUI mode is current, which level loads and which options and states are
 * saved. Each test calls Title to build the shared inactive menu object, adds the one screen under
 * test, and only then activates it. Title must run first, because every screen test reads the
 * m_title and m_menu it sets. Option values are set on the global layer, and between scenarios the
 * state stack is reset to "title" so that the menu draws again before the next click.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleMenuTests : GameTest
{
	StateString m_location = Asset<StateString>("Location");
	StateBool m_complete = Asset<StateBool>("MainComplete");
	StateBool m_started = Asset<StateBool>("ExtraStarted");
	StateBool m_available = Asset<StateBool>("ExtraAvailable");
	StateBool m_locked = Asset<StateBool>("ContentLocked");
	OptionBool m_visible = Asset<OptionBool>("CEVisible", "m_default", true);
	OptionBool m_unlocked = Asset<OptionBool>("CEUnlocked");
	OptionBool m_fullGame = Asset<OptionBool>("FullGame");
	OptionBool m_expert = Asset<OptionBool>("Expert");
	OptionBool m_leftHanded = Asset<OptionBool>("LeftHanded");
	GameObject m_title;
	SystemGUIMenu m_menu;

	/// <summary>The title scene's managers and menu, on one object kept across levels.</summary>
	void Title()
	{
		States(m_complete, Asset<StateInt>("HOSeed"), m_started, m_available, m_location, m_locked);
		// The object starts inactive so that each test can add and configure its screen before
		// SetActive(true) wakes them all together.
		m_title = Inactive("Title");
		Add<ProfileManager>(m_title);
		Add<OptionManager>(m_title);
		Add<SystemGUI>(m_title, "m_titleSceneName", "Title");
		Add<Node>(m_title, "m_nodeName", "Title");
		m_menu = Add<SystemGUIMenu>(m_title, "m_activeModes", new[] { "title" });
		// Makes "title" the current mode, which the menu's m_activeModes needs before it draws.
		SystemGUI.SetStateStack("title");
	}

	/// <summary>
	/// Builds an OptionSet that gives one option one value; the screens apply it when that choice
	/// is clicked.
	/// </summary>
	OptionSet Set(OptionBool option, bool value)
	{
		return Asset<OptionSet>("Set", "m_options", new[] { option }, "m_values", new[] { value });
	}

	/// <summary>
	/// Plays 0.6 seconds of frames so that a level load started by a click has finished before the
	/// scene name is read.
	/// </summary>
	static string Loaded()
	{
		Player.Run(0.6f);
		return Application.loadedLevelName;
	}

	/// <summary>
	/// The Play button's route: a new profile picks a difficulty and loads Intro. With the main
	/// game complete it goes to the upsell, then to Museum once the bonus is unlocked. Started but
	/// locked bonus content shows a notice, and owning the full game lifts that lock.
	/// </summary>
	[Fact]
	public void PlaySendsTheProfileWhereItsProgressLeadsIt()
	{
		Title();
		Add<PlayDifficultyButton>(m_title, "m_menu", new SystemGUIMenuSignup { menu = m_menu }, "m_startScene", "Intro", "m_profileLocationVar", m_location,
			"m_contentUnLockOption", new OptionChecker { m_option = m_fullGame }, "m_contentLockBool", m_locked, "m_extraContentStartScene", "Museum",
			"m_extraContentStartedVar", m_started, "m_normalContentCompleteVar", m_complete, "m_extraContentVisibleOption", m_visible, "m_extraContentUnlockedOption", m_unlocked);
		Add<DifficultyScreen>(m_title, "m_casualSet", Set(m_expert, false), "m_expertSet", Set(m_expert, true));
		m_title.SetActive(true);
		Player.Frame();

		Player.Click("Play");
		Assert.Equal("difficulty", SystemGUI.GetCurrentMode());
		Player.Frame();
		Player.Click("Expert");
		Assert.True(m_expert.Value);
		Assert.Equal("Intro", Loaded());
		// The chosen difficulty is written to the profile's options file as name, tab, value.
		Assert.Contains("Expert\tTrue", File.ReadAllLines(Path.Combine(ProfileManager.CurrentProfile.Folder, "options")));

		// A Node in the loaded scene records that scene as the profile's location.
		Add<Node>(new GameObject("Intro"), "m_nodeName", "Intro");
		Player.Frame();
		Assert.Equal("Intro", m_location.Value);
		m_complete.Value = true;
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Play");
		Assert.Equal(UpsellScreen.SceneName, Loaded());
		Add<Node>(new GameObject("Upsell"), "m_nodeName", UpsellScreen.SceneName);
		Player.Frame();
		// The upsell scene's Node leaves the stored location at Intro.
		Assert.Equal("Intro", m_location.Value);

		OptionManager.Set(m_unlocked, true, OptionLayer.Global);
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Play");
		Assert.Equal("Museum", Loaded());

		m_started.Value = true;
		m_locked.Value = true;
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Play");
		Assert.Equal("unavailableContent", SystemGUI.GetCurrentMode());
		// The level is still Museum, so the locked case shows its notice without loading anything.
		Assert.Equal("Museum", Loaded());

		OptionManager.Set(m_fullGame, true, OptionLayer.Global);
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Play");
		Assert.Equal("Intro", Loaded());
	}

	/// <summary>
	/// The bonus button is hidden while CEVisible is false. Otherwise it is drawn locked and sends
	/// non-owners to the upsell. Owners see the tease while the content is unavailable and
	/// otherwise load Museum, or resume at their saved location.
	/// </summary>
	[Fact]
	public void BonusContentButtonFollowsOwnershipAndProgress()
	{
		Title();
		Add<ExtraContentButton>(m_title, "m_menu", new SystemGUIMenuSignup { menu = m_menu }, "m_extraContentStartScene", "Museum", "m_extraContentAvailableVar", m_available,
			"m_extraContentStartedVar", m_started, "m_profileLocationVar", m_location, "m_collectorsVisibleOption", m_visible, "m_collectorsUnlockedOption", m_unlocked,
			"m_teaseState", "ce_tease", "m_lockedButtonStyle", "Locked", "m_unlockedButtonStyle", "Unlocked");
		m_title.SetActive(true);
		OptionManager.Set(m_visible, false, OptionLayer.Global);
		Player.Frame();
		Assert.DoesNotContain("Bonus Content", string.Join(",", Player.Drawn));

		OptionManager.Set(m_visible, true, OptionLayer.Global);
		Player.Frame();
		Player.Click("Bonus Content");
		Assert.Contains("Button[Locked]:Bonus Content", Player.Drawn);
		Assert.True(Logged("Logging Purchase Main Menu Shown"));
		Assert.Equal(UpsellScreen.SceneName, Loaded());

		OptionManager.Set(m_unlocked, true, OptionLayer.Global);
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Bonus Content");
		Assert.Equal("ce_tease", SystemGUI.GetCurrentMode());

		m_available.Value = true;
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Bonus Content");
		Assert.Contains("Button[Unlocked]:Bonus Content", Player.Drawn);
		Assert.Equal("Museum", Loaded());

		m_started.Value = true;
		m_location.Value = "Gallery";
		// A corrupted profile makes the button clear the corruption and the location and restart
		// at Museum, not at Gallery.
		ProfileManager.CurrentProfile.Corrupted = true;
		SystemGUI.SetStateStack("title");
		Player.Frame();
		Player.Click("Bonus Content");
		Assert.False(ProfileManager.CurrentProfile.Corrupted);
		Assert.Equal("Museum", Loaded());
		Assert.Equal(string.Empty, m_location.Value);

		m_started.Value = true;
		m_available.Value = true;
		m_location.Value = "Gallery";
		Player.Frame();
		Player.Click("Bonus Content");
		Assert.Equal("Gallery", Loaded());
	}

	/// <summary>
	/// The teaser picks its label by ownership, and both Back and Escape return to "title".
	/// </summary>
	[Fact]
	public void TeaserTellsOwnersFromBuyersAndGoesBack()
	{
		Title();
		Add<ExtraContentTeaserScreen>(m_title, "m_collectorsUnlockedOption", m_unlocked, "m_backButtonText", new TaggedText { text = "Back" });
		m_title.SetActive(true);
		SystemGUI.PushState("ce_tease");
		Player.Frame();
		Assert.Contains("Label:" + ExtraContentTeaserScreen.kTeaserBuyCEKey, Player.Drawn);
		OptionManager.Set(m_unlocked, true, OptionLayer.Global);
		Player.Frame();
		Assert.Contains("Label:" + ExtraContentTeaserScreen.kTeaserHaveCEKey, Player.Drawn);

		Player.Click("Back");
		Assert.Equal("title", SystemGUI.GetCurrentMode());
		SystemGUI.PushState("ce_tease");
		Player.PressKey(KeyCode.Escape);
		Assert.Equal("title", SystemGUI.GetCurrentMode());
	}

	[Fact]
	public void SettingsSwitchDifficultyOnceAndSaveItWithTheProfile()
	{
		Title();
		Add<SettingsDifficultyMenu>(m_title, "m_isExpertOption", m_expert, "m_casualSet", Set(m_expert, false), "m_expertSet", Set(m_expert, true),
			"m_isLeftHandedOption", m_leftHanded, "m_leftHandedSet", Set(m_leftHanded, true), "m_rightHandedSet", Set(m_leftHanded, false),
			"m_copyrightNotice", "(c) Studio", "m_version", "1.0");
		m_title.SetActive(true);
		SystemGUI.PushState("options");
		Player.Frame();
		// Only entries that contain a colon, plus EndVertical, are compared, so the order of the
		// visible controls is pinned down.
		Assert.Equal(new[] { "Label:Options", "Label:Volume", "Slider:1", "Label:Handedness", "Label:Left", "Toggle off:", "Label:Right", "Toggle on:", "Label:Difficulty",
			"Label:Casual", "Toggle on:", "Label:Expert", "Toggle off:", "Button:OK", "Label[BusinessLabel]:(c) Studio", "EndVertical", "Label[BusinessLabel]:Version 1.0" },
			Player.Drawn.Where(d => d.Contains(":") || d == "EndVertical"));
		Assert.False(Logged("GUI Error"));

		// Index 3 is the fourth toggle drawn, Expert. Index 0 below is Left.
		Player.Click(3);
		Player.Run(0.1f);
		Assert.True(m_expert.Value);
		Player.Click(0);
		Assert.True(m_leftHanded.Value);
		// Loading another level makes the options file hold exactly these two lines, in this
		// order.
		Application.LoadLevel("Hall");
		Player.Frame();
		Assert.Equal(new[] { "Expert\tTrue", "LeftHanded\tTrue" }, File.ReadAllLines(Path.Combine(ProfileManager.CurrentProfile.Folder, "options")));

		// Slider 0 is the volume, which goes straight to AudioListener.volume.
		Player.Slide(0, 0.25f);
		Assert.Equal(0.25f, AudioListener.volume);
		Player.Click("OK");
		Assert.Equal("title", SystemGUI.GetCurrentMode());
	}

	/// <summary>
	/// Buying unlocks nothing until the store reports success for this screen's product ID, "ce". A
	/// report for another product is ignored. After success, Museum loads and the unlock survives a
	/// new OptionManager. Back returns to Title.
	/// </summary>
	[Fact]
	public void UpsellStaysUnpaidUntilTheStoreSaysThePurchaseSucceeded()
	{
		// Sets the scene to load after a purchase, the scene that Back goes to, and the option
		// that a purchase unlocks.
		UpsellScreen.Configure("Museum", "Title", m_unlocked);
		GameObject store = new GameObject("Store", typeof(OptionManager), typeof(BFGLib));
		Add<UpsellScreen>(store, "m_productID", "ce");
		Player.Frame();
		Player.Click("Buy");
		Player.Run(2);
		Assert.False(m_unlocked.Value);
		Assert.Contains("Label:" + UpsellScreen.kWaitingKey, Player.Drawn);
		Assert.Contains("Button:Back", Player.Drawn);
		// An empty level name means nothing has loaded yet while the screen waits for the store.
		Assert.Equal(string.Empty, Application.loadedLevelName);

		Player.SendMessage("Store", "SendPurchaseSucceededNotification", "soundtrack_pack");
		Assert.False(m_unlocked.Value);
		Player.SendMessage("Store", "SendPurchaseSucceededNotification", "ce");
		Assert.True(m_unlocked.Value);
		Assert.Equal("Museum", Loaded());
		new GameObject("Relaunched", typeof(OptionManager));
		Assert.True(m_unlocked.Value);

		new GameObject("Upsell", typeof(UpsellScreen));
		Player.Frame();
		Player.Click("Back");
		Assert.Equal("Title", Loaded());
	}
}
