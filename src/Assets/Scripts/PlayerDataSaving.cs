using System.Collections.Generic;

/// <summary>
/// Keeps a record of each fallen player, shown on the Scores page.
/// </summary>
public class PlayerDataSaving : Singleton<PlayerDataSaving>
{
	public List<SavedPlayer> playerDatas;

	private void Awake()
	{
		playerDatas = XMLTools.Load<List<SavedPlayer>>("PlayerDatas") ?? new List<SavedPlayer>();
	}

	public void WritePlayer(Player player)
	{
		playerDatas.Add(new SavedPlayer { playerLevel = player.playerLevel, chapter = GameC.inst.chapterIndex, level = GameC.inst.nextLevelIndex });
		XMLTools.Save(playerDatas, "PlayerDatas");
	}

	[System.Serializable]
	public class SavedPlayer
	{
		public int playerLevel;
		public int chapter;
		public int level;
	}
}
