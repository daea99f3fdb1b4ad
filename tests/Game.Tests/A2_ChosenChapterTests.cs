using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// A2: MenuScreen's "Choose level..." and MainMenu's Chapters panel start the chosen chapter's first level,
// StartNamedLevel a scene by name, the special button level 3 of chapter 4.
public class A2_ChosenChapterTests
{
	[Fact]
	public void ChooseLevelStartsThatChaptersFirstLevel()
	{
		Play.Start();
		EngineHost.Click("Choose level...");
		EngineHost.Frames(10);   // MenuScreen takes no second click within 5 frames
		// The button for chapter 2.
		EngineHost.Click("Level 2 - Azan Valar");
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		Assert.Equal(2, GameC.inst.chapterIndex);
		// nextLevelIndex is 1 for a chapter's first level.
		Assert.Equal(1, GameC.inst.nextLevelIndex);
		// The level-start dialog names the chapter.
		Assert.True(Play.StepUntil(() => EngineHost.ScreenTexts().Any(t => t.StartsWith("<b>The Deep Crypt</b>")), 60));
	}

	[Fact]
	public void ChaptersPanelStartsANamedLevelOrTheSpecialLevel()
	{
		Play.Start();
		// No frames between the clicks: a uGUI click is handled at once, so the panel's buttons
		// are there for the next one.
		EngineHost.Click("Chapters");
		EngineHost.Click("Credits roll");   // StartNamedLevel
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "Credits", 120));
		EngineHost.Press(KeyCode.Escape);
		Assert.True(Play.StepUntil(() => GameC.isMenuScreen, 60));
		// Two frames on the menu before the next click.
		EngineHost.Frames(2);

		EngineHost.Click("Chapters");
		EngineHost.Click("Special level");
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		Assert.Equal(4, GameC.inst.chapterIndex);
		// Level 3 of chapter 4 is levels[3], yet nextLevelIndex reads 4: it counts one above the
		// levels index, as 1 does for levels[0].
		Assert.Equal(4, GameC.inst.nextLevelIndex);
		Assert.Same(GameC.inst.descentLevels[4].levels[3].randomMap, GameC.inst.currentLevel.randomMap);
	}
}
