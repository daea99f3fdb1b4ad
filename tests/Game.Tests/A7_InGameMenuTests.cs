using NsGUI;
using UnityEngine;
using Xunit;

// A7: the menu button (GUIControl.ToggleMiniMenu) opens SmallMenu; input is blocked while it is open; cancel hides it;
// its Settings panel, Quit game and Main menu work.
public class A7_InGameMenuTests
{
	[Fact]
	public void MenuOpensBlocksInputClosesAndItsButtonsWork()
	{
		Play.IntoFirstLevel();
		EngineHost.Frames(15);
		// Backspace is the menu button.
		EngineHost.Press(KeyCode.Backspace);
		EngineHost.Step();
		Assert.True(SmallMenu.inst.toggledOn);
		Assert.Contains("Resume", EngineHost.ScreenTexts());

		Vector3 p = Player.inst.pos;
		// W stays held while the menu is open; the unchanged position after 10 frames shows input
		// is blocked.
		EngineHost.SetKey(KeyCode.W, true);
		EngineHost.Frames(10);
		Assert.Equal(p, Player.inst.pos);
		EngineHost.Press(KeyCode.Escape);
		// W is still held for these frames, so the player moves once the menu has closed.
		EngineHost.Frames(10);
		EngineHost.SetKey(KeyCode.W, false);
		Assert.False(SmallMenu.inst.toggledOn);
		Assert.NotEqual(p, Player.inst.pos);

		EngineHost.Press(KeyCode.Backspace);
		EngineHost.Step();
		EngineHost.Click("Settings");
		EngineHost.Step();
		Assert.Contains("Brightness", EngineHost.ScreenTexts());
		EngineHost.Click("Back");
		EngineHost.Click("Quit game");
		// Quitting only sets the host's flag, so the scene stays for the next click.
		Assert.True(EngineHost.quitRequested);
		EngineHost.Click("Main menu");
		Assert.True(Play.StepUntil(() => GameC.isMenuScreen, 120));
		// Returning to the main menu leaves the small menu closed.
		Assert.False(SmallMenu.inst.toggledOn);
	}
}
