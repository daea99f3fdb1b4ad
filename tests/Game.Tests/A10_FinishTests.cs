using System.Linq;
using UnityEngine;
using Xunit;

// A10: beating the final boss (DeathDialogStarter -> FinalBossDialog) clears the game: the Credits with the score;
// the demo flag ends the game after chapter demoChapterAmount: the Credits without a score; both back to the menu.
public class A10_FinishTests
{
	[Fact]
	public void TheFinalBossEndsInTheCreditsWithTheScore()
	{
		Play.Start();
		EngineHost.Click("Chapters");
		AFlow.IntoLevel("Special level");   // chapter 4, level 3: the Core
		Enemy boss = AFlow.ToBossRoom();
		Assert.Equal("Core Guardian", boss.entityName);
		// 9999 damage is meant to kill the boss in one hit.
		Player.inst.DoDamage(boss, 9999f, enAttackType.reaction);
		Assert.True(Play.StepUntil(() => EngineHost.ScreenTexts().Any(t => t.StartsWith("The")), 60));   // the dialog's first page
		// Return pages through the rest of the dialog until the Credits scene loads.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "Credits", 300, KeyCode.Return));
		// Two frames for the Credits scene to set up its texts.
		EngineHost.Frames(2);
		Assert.True(GameC.inst.gameCleared);
		// One enemy type only, since the boss is the one enemy killed; Normal, since no difficulty
		// was set.
		Assert.Contains(string.Format("Difficulty: Normal\nDifferent enemy types defeated: 1\nTotal score: {0}", GameC.inst.score), EngineHost.ScreenTexts());
		Assert.True(GameC.inst.score > 0);

		// Escape leaves the Credits for the menu.
		EngineHost.Press(KeyCode.Escape);
		Assert.True(Play.StepUntil(() => GameC.isMenuScreen, 60));
	}

	[Fact]
	public void TheDemoEndsAfterItsLastChapter()
	{
		Play.Start();
		GameC.inst.isDemoVersion = true;   // the demo build's flag (DESCENT_DEMO=1 for the host)
		EngineHost.Click("Choose level...");
		// Ten frames, as MenuScreen takes no second click within 5 frames.
		EngineHost.Frames(10);
		EngineHost.Click("Level 3 - Kel Gezil");   // chapter 3 > demoChapterAmount 2
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "Credits", 120));
		EngineHost.Frames(2);
		// The demo's Credits show no score texts.
		Assert.Null(Object.FindObjectOfType<EndOfGameScoreTexts>());
		Assert.Contains("<b>WELTERA</b>", EngineHost.ScreenTexts().Single(t => t.StartsWith("<size=24>Credits")));
		Assert.True(Play.StepUntil(() => GameC.isMenuScreen, 1200));   // the roll ends by itself
	}
}
