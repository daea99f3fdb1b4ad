using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A11: MenuScreen's Scores page (the PlayerDataSaving records, read at start), Credits page and Exit game.
public class A11_MenuExtrasTests
{
	[Fact]
	public void ScoresAndCreditsShowAndExitQuits()
	{
		Play.Start();
		// Saved after the first start, which sets Play.dataFolder, because the records are read
		// only at start.
		XMLTools.Save(new List<PlayerDataSaving.SavedPlayer> { new PlayerDataSaving.SavedPlayer { playerLevel = 3, chapter = 2, level = 1 } }, "PlayerDatas");
		// The same folder, so this run reads the record just saved.
		Play.Start(Play.dataFolder);

		EngineHost.Click("Scores");
		EngineHost.Frames(10);   // MenuScreen takes no second click within 5 frames
		// The record's chapter 2, level 1 reads as "Chapter 2 - Part 1".
		Assert.Contains("Player level 3, Chapter 2 - Part 1", EngineHost.ScreenTexts());
		EngineHost.Click("Return to Main");
		EngineHost.Frames(10);
		EngineHost.Click("Credits");
		EngineHost.Frames(10);
		Assert.Contains(EngineHost.ScreenTexts(), t => t.Contains("<b>GALMEREX</b>"));
		EngineHost.Click("Return to Main");
		EngineHost.Frames(10);
		// Still false here, so the Exit click below is what sets it.
		Assert.False(EngineHost.quitRequested);
		EngineHost.Click("Exit game");
		EngineHost.Frames(1);
		Assert.True(EngineHost.quitRequested);
	}
}
