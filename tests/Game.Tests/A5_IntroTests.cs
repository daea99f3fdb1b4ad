/*
 * Starts from the main menu's New Game and waits for the intro's "Press Space to Continue" prompt.
 * It then checks the first two story pages by their opening words, with rich-text tags removed,
 * and presses Escape once before waiting for chapter 1's first generated level.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A5: the D0_Intro scene's GameStartDialog: Submit turns a story page, Cancel ends the story; then chapter 1.
public class A5_IntroTests
{
	[Fact]
	public void SubmitTurnsAPageAndCancelGoesOnToChapterOne()
	{
		Play.Start();
		EngineHost.Click("New Game");
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "D0_Intro" && EngineHost.ScreenTexts().Contains("<size=24>Press Space to Continue</size>"), 300));
		Assert.StartsWith("The sky was black", Regex.Replace(EngineHost.ScreenTexts()[0], "<[^>]*>", ""));

		EngineHost.Press(KeyCode.Return);
		EngineHost.Frames(2);
		Assert.StartsWith("The fiends attacked us", Regex.Replace(EngineHost.ScreenTexts()[0], "<[^>]*>", ""));
		Assert.Equal("D0_Intro", Application.loadedLevelName);

		EngineHost.Press(KeyCode.Escape);
		// No key is passed to StepUntil, so only the single Escape press above has to end the
		// whole story.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom, 300));
		Assert.Equal(1, GameC.inst.chapterIndex);
		Assert.Equal(1, GameC.inst.nextLevelIndex);
	}
}
