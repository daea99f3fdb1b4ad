using System.IO;
using System.Linq;
using NsGUI;
using UnityEngine;
using Xunit;

// A6: the settings (uGUI Options panel, IMGUI Settings page) are saved by SettingManager with XMLTools, loaded at the
// next start and applied: brightness to the ambient light, difficulty to the enemies' buff and the score factor.
public class A6_SettingsTests
{
	[Fact]
	public void SettingsAreSavedLoadedAtTheNextStartAndApplied()
	{
		Play.Start();
		string folder = Play.dataFolder;
		EngineHost.Click("Options");
		EngineHost.Frames(1);
		// False, and the test fails here, when no slider is named Brightness.
		Assert.True(EngineHost.Slide("Brightness", 0.8f));
		EngineHost.Click("Hard");
		// Waits for the file that the next start reads.
		Play.StepUntil(() => File.Exists(Path.Combine(folder, "Settings.xml")), 60);
		// Brightness 0.8 gives an ambient red of 0.13, checked to 3 decimals.
		Assert.Equal(0.13f, RenderSettings.ambientLight.r, 3);

		// The same folder, so this start loads the saved settings.
		Play.Start(folder);
		SettingManager.Settings s = SettingManager.inst.settings;
		Assert.Equal(0.8f, s.gammaCorrection);
		Assert.Equal(enDifficulty.Hard, s.difficulty);
		Assert.Equal(0.13f, RenderSettings.ambientLight.r, 3);
		EngineHost.Click("Options");
		EngineHost.Frames(1);
		Assert.Contains("Difficulty: Hard", EngineHost.ScreenTexts());

		// The IMGUI page sets the difficulty too.
		EngineHost.Click("Back");
		EngineHost.Click("Settings");
		// Ten frames, as MenuScreen takes no second click within 5 frames.
		EngineHost.Frames(10);
		EngineHost.Click("Insane");
		EngineHost.Frames(1);
		Assert.Equal(enDifficulty.Insane, s.difficulty);
	}

	[Fact]
	public void DifficultyBuffsTheEnemiesAndScalesTheScore()
	{
		Play.Start();
		EngineHost.Click("Options");
		// No frames between these clicks: uGUI clicks are handled at once.
		EngineHost.Click("Insane");
		EngineHost.Click("Back");
		AFlow.IntoLevel("Start Game");
		Enemy boss = AFlow.ToBossRoom();
		// Insane gives the enemies twice the damage done and 0.8 of the damage taken.
		Assert.Contains(boss.buffManager.buffList, b => b.mods[(int)enBuffMod.dmgDone] == 2f && b.mods[(int)enBuffMod.dmgTaken] == 0.8f);

		int score = GameC.inst.score;
		Player.inst.DoDamage(boss, 9999f, enAttackType.reaction);
		EngineHost.Frames(2);
		// 45 points here: (2 + 1 * 3) * 3 * 3.
		Assert.Equal(score + (2 + 1 * 3) * 3 * 3, GameC.inst.score);   // chapter 1, a boss, Insane
	}
}
