using UnityEngine;
using Xunit;

// A12: F11 toggles testing mode; then F10 gold, F9 the op shrine buff, the HelpGUI Tools panel, F7 the next level
// (F8 self-kill: A9). With the demo flag F11 is refused and none of them works.
public class A12_TestingToolsTests
{
	[Fact]
	public void TestingKeysAndToolsAct()
	{
		Play.IntoFirstLevel();
		// Fifteen frames for the player's start stun to wear off, as in AFlow.IntoLevel.
		EngineHost.Frames(15);
		EngineHost.Press(KeyCode.F11);
		EngineHost.Step();
		Assert.True(GameC.inst.testingMode);
		Loot before = Player.inst.loot;
		EngineHost.Press(KeyCode.F10);
		EngineHost.Step();
		// F10 gives 15 gold.
		Assert.Equal(before.money + 15, Player.inst.loot.money);
		EngineHost.Press(KeyCode.F9);
		EngineHost.Step();
		Assert.Equal(9, Player.inst.gearManager.equippedShrine.ID);
		EngineHost.Click("Tools");
		EngineHost.Frames(2);
		EngineHost.Click("Gain essence & gold");
		EngineHost.Step();
		// Only essence is checked: this button adds gold too, so money no longer equals
		// before.money + 15.
		Assert.Equal(before.essence + 30, Player.inst.loot.essence);
		EngineHost.Press(KeyCode.F7);
		EngineHost.Step();
		// F7 moves on from the chapter's level 1 to level 2.
		Assert.Equal(2, GameC.inst.nextLevelIndex);
		Assert.True(Play.StepUntil(() => GameC.isLoadingScreen, 120));
	}

	[Fact]
	public void TheDemoRefusesTestingMode()
	{
		Play.Start();
		// Set after the start but before the level, as the demo build has it from the outset.
		GameC.inst.isDemoVersion = true;
		AFlow.IntoLevel("Start Game");
		float money = Player.inst.loot.money;
		EngineHost.Press(KeyCode.F11);
		EngineHost.Step();
		Assert.False(GameC.inst.testingMode);
		Assert.DoesNotContain("Tools", EngineHost.ScreenTexts());
		// Both keys in the same frames: the player still alive shows F8 did nothing, the same
		// money that F10 did nothing.
		EngineHost.Press(KeyCode.F10);
		EngineHost.Press(KeyCode.F8);
		EngineHost.Frames(2);
		Assert.True(Player.inst.alive);
		Assert.Equal(money, Player.inst.loot.money);
	}
}
