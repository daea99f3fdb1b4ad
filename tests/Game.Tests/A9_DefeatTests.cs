using System.IO;
using NsGUI;
using UnityEngine;
using Xunit;

// A9: the player's death: after 2 s the game pauses and the DefeatWindow shows the score; Restart reloads the level,
// Main menu goes back; in hardcore Restart is off and the save is deleted. Each death is recorded for the Scores page.
public class A9_DefeatTests
{
	/// <summary>
	/// Relies on Unity's Object-to-bool conversion: true only while a DefeatWindow exists.
	/// </summary>
	static bool DefeatShown() { return Object.FindObjectOfType<DefeatWindow>(); }

	static void Die()
	{
		// After these two keys, a step apart, the player must be dead.
		EngineHost.Press(KeyCode.F11);
		EngineHost.Step();
		EngineHost.Press(KeyCode.F8);
		EngineHost.Frames(2);
		Assert.False(Player.inst.alive);
		// 30 frames are a second, so 52 frames after death the 2 s delay is not over and the
		// window must be absent; it must appear within 30 more.
		EngineHost.Frames(50);
		Assert.False(DefeatShown());
		Assert.True(Play.StepUntil(DefeatShown, 30));
		EngineHost.Step();   // the window's Start
		Assert.True(GameC.paused);
	}

	[Fact]
	public void HardcoreDefeatDeletesTheSaveAndHasNoRestart()
	{
		Play.Start();
		EngineHost.Click("Hardcore");
		AFlow.IntoLevel("New Game");
		Assert.True(GameC.inst.hardCoreMode);
		GameC.inst.NextLevel();   // the checkpoint of the chapter's second level (A4)
		Assert.True(Play.StepUntil(() => GameC.isLoadingScreen, 120));
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		// Return closes the dialog that opens with the level.
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		EngineHost.Frames(15);
		// The save must exist before dying, so its absence after Die shows that the hardcore death
		// deleted it.
		Assert.True(File.Exists(Path.Combine(Play.dataFolder, "GameState.xml")));

		Die();
		Assert.False(File.Exists(Path.Combine(Play.dataFolder, "GameState.xml")));
		Assert.False(Object.FindObjectOfType<DefeatWindow>().restartButton.interactable);
		// The window names the level being played, part 2 of chapter 1.
		Assert.Contains("Chapter 1 - Part 2\nScore: 0", EngineHost.ScreenTexts());
		PlayerDataSaving.SavedPlayer record = PlayerDataSaving.inst.playerDatas[0];
		Assert.Equal((1, 2), (record.chapter, record.level));
		Assert.True(File.Exists(Path.Combine(Play.dataFolder, "PlayerDatas.xml")));

		EngineHost.Click("Restart");   // off: nothing happens
		EngineHost.Frames(30);
		Assert.True(DefeatShown());
		EngineHost.Click("Main menu");
		Assert.True(Play.StepUntil(() => GameC.isMenuScreen, 120));
		// With the save gone, the menu has nothing to continue.
		Assert.False(AFlow.UiMenu().continueButton.interactable);
	}

	[Fact]
	public void RestartReloadsTheLevel()
	{
		Play.IntoFirstLevel();
		EngineHost.Frames(15);
		Die();
		EngineHost.Click("Restart");
		// The player must exist right after the click, before the loading screen starts.
		Assert.True(Object.FindObjectOfType<Player>());               // the new player, in the old one's place
		Assert.True(Play.StepUntil(() => GameC.isLoadingScreen, 120));
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		Assert.Equal((1, 1), (GameC.inst.chapterIndex, GameC.inst.nextLevelIndex));
		Assert.True(Player.inst.alive);
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		Assert.False(GameC.paused);
	}
}
