using NsGUI;
using UnityEngine;
using Xunit;

// A3: MainMenu's Continue is enabled, with a tooltip naming the save, only when a save exists; it reloads the saved
// level with the saved seed, character, score and difficulty, in a later run of the game.
public class A3_ContinueTests : System.IDisposable
{
	// Continue leaves the saved character in the static Player.playerDataForInitialization, which the game never clears
	// (slips.md: Leave) and which outlives a host start within one process: later tests' new characters would start from it.
	public void Dispose()
	{
		typeof(Player).GetField("playerDataForInitialization", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void ContinueReloadsTheSavedLevelInTheNextRun()
	{
		// No save yet: the button is disabled and a click on it does nothing.
		Play.Start();
		MainMenu menu = AFlow.UiMenu();
		Assert.False(menu.continueButton.interactable);
		// A disabled button is passed over by the click, so it falls through to an IMGUI click
		// that nothing takes.
		EngineHost.Click("Continue");
		EngineHost.Frames(30);
		// Still on the menu after 30 frames.
		Assert.Equal("MenuScreen", Application.loadedLevelName);

		// A first run reaches chapter 1's second level, which saves (A4).
		Play.IntoFirstLevel();
		string folder = Play.dataFolder;
		// Extra loot, so the restored amounts can be told apart from a new character's.
		Player.inst.loot.AddLoot(new Loot(7, 3, 0, 0));
		Loot loot = Player.inst.loot;
		string weapon = Player.inst.gearManager.equippedWeapon.itemName;
		GameC.inst.score = 11;
		// Set before NextLevel, so the save records Hard.
		SettingManager.inst.SetDifficulty((int)enDifficulty.Hard);
		GameC.inst.NextLevel();
		// Read after NextLevel: the save holds the new level's seed.
		int seed = GameC.inst.currentLevelSeed;

		// The next run: Continue is enabled and names the save, then reloads it.
		Play.Start(folder);
		menu = AFlow.UiMenu();
		Assert.True(menu.continueButton.interactable);
		Assert.Equal("Available save:\nChapter 1 - Part 2\nCharacter: Warrior\nDifficulty: Hard", menu.continueButton.GetComponent<ToolTip>().tooltip);
		// Easy is set now, so Hard afterwards can only come from the save.
		SettingManager.inst.SetDifficulty((int)enDifficulty.Easy);
		EngineHost.Click("Continue");
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		Assert.Equal(1, GameC.inst.chapterIndex);
		Assert.Equal(2, GameC.inst.nextLevelIndex);
		Assert.Equal(seed, GameC.inst.currentLevelSeed);
		Assert.Equal(11, GameC.inst.score);
		Assert.Equal(enDifficulty.Hard, SettingManager.inst.settings.difficulty);
		Assert.Equal(loot.money, Player.inst.loot.money);
		Assert.Equal(loot.essence, Player.inst.loot.essence);
		Assert.Equal(weapon, Player.inst.gearManager.equippedWeapon.itemName);
	}
}
