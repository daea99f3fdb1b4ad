/*
 * A plain record of a run's progress: public fields and a parameterless constructor let
 * XmlSerializer write and rebuild it, and the other constructor fills every field.
 */
using System.Collections.Generic;

/// <summary>
/// The saved progress: written by GameC.NextLevel with XMLTools, read back by GameC.ContinueGame.
/// </summary>
public class GameState
{
	public PlayerCharacterData playerData;
	public int playerIndex;
	public int levelIndex;
	public int chapterIndex;
	public int randomSeed;
	public bool hardCore;
	public int score;
	public enDifficulty difficulty;
	public List<int> defeatedEnemyIDs;

	public GameState()
	{
	}

	public GameState(PlayerCharacterData playerData, int playerIndex, int levelIndex, int chapterIndex, int randomSeed, bool hardCore, int score, enDifficulty difficulty, List<int> defeatedEnemyIDs)
	{
		this.playerData = playerData;
		this.playerIndex = playerIndex;
		this.levelIndex = levelIndex;
		this.chapterIndex = chapterIndex;
		this.randomSeed = randomSeed;
		this.hardCore = hardCore;
		this.score = score;
		this.difficulty = difficulty;
		// Copied, so later changes to the caller's list leave this state unchanged; a null list
		// throws here.
		this.defeatedEnemyIDs = new List<int>(defeatedEnemyIDs);
	}
}
