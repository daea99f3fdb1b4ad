/*
 * Builds a one-page quest dialog with either the start text or the completion text, plus rewards.
 * Closing a completion dialog hands over the reward items and loot.
 */
using UnityEngine;
using System.Collections.Generic;
using NsQuest;
using NsGear;

public class QuestDialog : DialogText 
{
	public Quest owningQuest; 
	bool completedDial;
	
	/// <summary>
	/// completed selects which text SetupDialogs builds and whether rewards are given afterwards.
	/// </summary>
	public QuestDialog (Quest quest, bool completed)
	{
		owningQuest = quest;
		completedDial = completed;
	}
	
	public override void SetupDialogs ()
	{
		List<string> t = new List<string>();
		if(!completedDial)
		{
			t.Add("<i>New Quest: "+owningQuest.questName+"</i>\n"+
				owningQuest.startText+
				"\n\nRewards: \n"+owningQuest.rewardLoot.Description(" "));
			dialog = new DialogSection(t, emptyTextList, emptyDsList, 0, "QuestGiven");
		}
		else
		{
			t.Add("<i>"+owningQuest.questName+" - Completed!</i>\n"+
				owningQuest.completedText+
				"\n\nRewards: \n"+owningQuest.rewardLoot.Description(" "));
			dialog = new DialogSection(t, emptyTextList, emptyDsList, 0, "QuestCompleted");
		}
	}	
	
	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		if(completedDial) 
		{
			// Each reward item is cloned, and the clone is picked up by the player.
			foreach(Item item in owningQuest.rewardItems)
				Object.Instantiate(item).PickUp(Player.inst);
			
			GameC.inst.GainLoot(owningQuest.rewardLoot);
		}
	}
}
