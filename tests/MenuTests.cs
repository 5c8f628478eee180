/*
 * Tests the system GUI menu and the quit and exit-to-title flows, driving a player that records
 * draw calls and clicks buttons by label. SystemGUI keeps a stack of mode names whose top is the
 * current mode: pushing a mode shows its screen, and the confirm screen pops back on No or Escape.
 * Each save is checked by reading the current profile's vars file, where every variable is one
 * name-tab-value line.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuDrawsItsButtonsInDrawOrderAndExitPushesTheConfirmState()
	{
		// Title is the menu's only active mode, so the stack starts with title on top.
		SystemGUI.SetStateStack("title");
		GameObject menuObject = Inactive("Menu");
		Add<SystemGUI>(menuObject);
		SystemGUIMenu menu = Add<SystemGUIMenu>(menuObject, "m_activeModes", new[] { "title" });
		// Both buttons are labelled Exit. The resulting confirm mode shows the click is handled by
		// the draw-order 1 button, not the order-5 one that pushes later.
		Add<QuitWithConfirmButton>(menuObject, "m_menu", new SystemGUIMenuSignup { menu = menu, drawOrder = 5 }, "m_confirmQuitState", "later");
		Add<QuitWithConfirmButton>(menuObject, "m_menu", new SystemGUIMenuSignup { menu = menu, drawOrder = 1 }, "m_confirmQuitState", "confirm");
		Add<QuitConfirmScreen>(menuObject, "m_confirmQuitState", "confirm");
		menuObject.SetActive(true);
		Player.Frame();
		// The buttons are stacked vertically between two flexible spaces inside a single area.
		Assert.Equal(new[] { "BeginArea", "FlexibleSpace", "BeginVertical", "Button:Exit", "Button:Exit", "EndVertical", "FlexibleSpace", "EndArea" }, Player.Drawn);

		Player.Click("Exit");
		Assert.Equal("confirm", SystemGUI.GetCurrentMode());
		// A frame is run so the confirm screen draws under the mode that is now current.
		Player.Frame();
		Assert.Contains("Label:" + QuitConfirmScreen.kConfirmQuitKey, Player.Drawn);
	}

	[Fact]
	public void QuitConfirmationQuitsAndSavesOnYesAndGoesBackOnNoOrEscape()
	{
		StateBool door = Asset<StateBool>("DoorOpen");
		States(door, Asset<StateInt>("HOSeed"), Asset<StateString>("Location"));
		GameObject menuObject = Inactive("Menu");
		Add<ProfileManager>(menuObject);
		Add<SystemGUI>(menuObject);
		Add<QuitConfirmScreen>(menuObject, "m_confirmQuitState", "confirm");
		menuObject.SetActive(true);
		// Confirm sits above title, so answering No or pressing Escape must return to title.
		SystemGUI.SetStateStack("title", "confirm");
		Player.Frame();
		Player.Click("No");
		Assert.Equal("title", SystemGUI.GetCurrentMode());
		SystemGUI.PushState("confirm");
		Player.PressKey(KeyCode.Escape);
		Assert.Equal("title", SystemGUI.GetCurrentMode());

		SystemGUI.PushState("confirm");
		// The door is changed only after the earlier dismissals, so finding True in the file shows
		// Yes saves the values current at the time of the click.
		door.Value = true;
		Player.Frame();
		Player.Click("Yes");
		Assert.Contains("DoorOpen\tTrue", File.ReadAllLines(Path.Combine(ProfileManager.CurrentProfile.Folder, "vars")));
	}

	[Fact]
	public void ExitToTitleIsRefusedInLockoutsAndMenusElseSavesAndLoadsTheTitle()
	{
		StateBool door = Asset<StateBool>("DoorOpen");
		States(door, Asset<StateInt>("HOSeed"), Asset<StateString>("Location"));
		GameObject host = Inactive("BFGLib");
		Add<ProfileManager>(host);
		Add<SystemGUI>(host, "m_titleSceneName", "Title");
		BFGLib lib = Add<BFGLib>(host);
		GameObject walkthrough = new GameObject("Walkthrough", typeof(Walkthrough));
		host.SetActive(true);
		Player.Frame();
		door.Value = true;

		// The first attempt is made under a skippable lockout, the second with options above
		// ingame. Neither may start the exit, as the still-active walkthrough and the hidden fader
		// show.
		SystemGUI.SetStateStack("ingame");
		SkippableLockout.Add();
		lib.ExitToTitleIfPossible(null);
		SkippableLockout.Subtract();
		SystemGUI.PushState("options");
		lib.ExitToTitleIfPossible(null);
		Assert.True(walkthrough.activeSelf);
		Assert.False(FullscreenFader.Visible);

		SystemGUI.PopState();
		// With only ingame left, the exit proceeds: the walkthrough is deactivated, the mode
		// becomes title and the vars are written at once.
		lib.ExitToTitleIfPossible(null);
		Assert.False(walkthrough.activeSelf);
		Assert.Equal("title", SystemGUI.GetCurrentMode());
		Assert.Contains("DoorOpen\tTrue", File.ReadAllLines(Path.Combine(ProfileManager.CurrentProfile.Folder, "vars")));
		// At 0.2 s a black cover (alpha above 0, zero RGB) is fading in and no level is loaded
		// yet. One second later Title, from m_titleSceneName, is loaded and the fader is gone.
		Player.Run(0.2f);
		Color cover = FullscreenFader.CurrentColor;
		Assert.True(cover.a > 0 && cover.r + cover.g + cover.b == 0);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Player.Run(1);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(FullscreenFader.Visible);
	}
}
