using System.IO;
using UnityEngine;
using Xunit;

// A4: GameC.NextLevel writes the GameState (XMLTools, a file in the data folder) on reaching a later level of a
// chapter; not for the intro, a chapter's first level or a restart of the same level.
public class A4_CheckpointSaveTests
{
	[Fact]
	public void OnlyALaterLevelOfAChapterSaves()
	{
		Play.IntoFirstLevel();   // the intro (chapter 0), then chapter 1's first level: no save
		string file = Path.Combine(Play.dataFolder, "GameState.xml");
		Assert.False(File.Exists(file));

		// Set before the save, so the saved score can be checked.
		GameC.inst.score = 5;
		GameC.inst.NextLevel();
		Assert.True(File.Exists(file));
		// Loaded by name without extension from the data folder, as GameState.xml.
		GameState saved = XMLTools.Load<GameState>("GameState");
		Assert.Equal(1, saved.chapterIndex);
		Assert.Equal(2, saved.levelIndex);
		Assert.Equal(5, saved.score);
		Assert.Equal(GameC.inst.currentLevelSeed, saved.randomSeed);
		Assert.True(GameC.inst.gameStateAvailable);

		// Restarting the same level keeps the checkpoint as it was.
		GameC.inst.score = 9;
		// true restarts the same level; the score of 9 is not written.
		GameC.inst.NextLevel(true);
		Assert.Equal(5, XMLTools.Load<GameState>("GameState").score);
	}
}
