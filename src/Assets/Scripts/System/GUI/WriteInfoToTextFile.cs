/*
 * Each public method builds one text listing in a StringBuilder and passes it to Write, which
 * stores it as a .txt file named after the listing under Application.dataPath. Item sets and
 * entities come from IDManager.inst, chapters from GameC.inst.descentLevels, so those singletons
 * must exist before any call.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using NsGear;
using NsMap;

/// <summary>
/// HelpGUI's tools: write what the game holds (item sets, entities, the campaign) to text files under Application.dataPath.
/// </summary>
public class WriteInfoToTextFile : Singleton<WriteInfoToTextFile>
{
	public void WriteItemSets()
	{
		StringBuilder text = new StringBuilder();
		foreach (ItemSetPrefab set in IDManager.inst.itemSets)
		{
			text.AppendLine(set.name);
			// Lists alwaysItems first, then items; an item in both appears twice.
			foreach (Item item in set.alwaysItems.Concat(set.items))
				text.AppendLine(string.Format("\t{0}\t{1}\tID {2}\trarity {3}\tworth {4}", item.itemName, item.gearSlot, item.itemID, item.rarity, item.worth));
		}
		Write("ItemSets", text);
	}

	public void WriteEntities()
	{
		StringBuilder text = new StringBuilder();
		foreach (Entity entity in IDManager.inst.AllEntities())
			text.AppendLine(string.Format("{0}\t{1}\tID {2}\thealth {3}\tmana {4}\tspeed {5}", entity.name, entity.entityName, entity.ID, entity.maxHealth, entity.maxMana, entity.moveSpeed));
		Write("Entities", text);
	}

	public void WriteCampaign()
	{
		StringBuilder text = new StringBuilder();
		LevelSet[] chapters = GameC.inst.descentLevels;
		for (int c = 0; c < chapters.Length; c++)
		{
			text.AppendLine(string.Format("Chapter {0}: {1}", c, chapters[c].name));
			for (int l = 0; l < chapters[c].levels.Length; l++)
			{
				LevelSet.Level level = chapters[c].levels[l];
				// A level with a randomMap prints its name and room count, otherwise its
				// sceneName; parts count from one, so l = 0 prints as Part 1.
				text.AppendLine(string.Format("\tPart {0}: {1}", l + 1, level.randomMap ? "random map " + level.randomMap.name + ", " + level.randomMap.roomAmount + " rooms" : level.sceneName));
			}
		}
		Write("Campaign", text);
	}

	private void Write(string fileName, StringBuilder text)
	{
		string path = Path.Combine(Application.dataPath, fileName + ".txt");
		// WriteAllText replaces any earlier file of the same name.
		File.WriteAllText(path, text.ToString());
		Debug.Log("Wrote " + path);
	}
}
