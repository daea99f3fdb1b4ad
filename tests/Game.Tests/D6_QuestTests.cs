using System.Linq;
using NsMap;
using NsQuest;
using UnityEngine;
using Xunit;

// D6: the warden (QuestGiver) in the outpost gives "The Restless Dead": kill two enemies and clear the Hidden Chamber
// (QOKillEnemies, QOClearRoom), then return to him (QOInteract); the chamber holds a quest done by entering it
// (QOEnterRoom). Objectives progress in order; completion pays the reward.
public class D6_QuestTests
{
	static bool Shows(string start) { return EngineHost.ScreenTexts().Any(t => t.StartsWith(start)); }

	[Fact]
	public void TheWardensQuestStartsProgressesInOrderAndPaysOnReturn()
	{
		Walk.IntoLevel();
		// The one quest with a questGiver is the warden's.
		Quest quest = Object.FindObjectsOfType<Quest>().Single(q => q.questGiver);
		// The chamber's own quest.
		Quest found = Object.FindObjectsOfType<Quest>().Single(q => q.questName == "The Hidden Chamber");
		Room chamber = Walk.Room(r => r is QuestRoom);
		Room outpost = Walk.Room(r => r is OutPostRoom);
		QuestObjective kill = quest.objectives[0], clear = quest.objectives[1], back = quest.objectives[2];
		Assert.IsType<QOKillEnemies>(kill);
		Assert.IsType<QOClearRoom>(clear);
		Assert.IsType<QOInteract>(back);
		Assert.Equal(new[] { chamber }, ((QOClearRoom)clear).createdQuestRooms);
		Assert.Equal(enQuestStatus.inactive, quest.questStatus);
		Assert.Equal(enQuestStatus.hidden, back.status);

		// The warden gives the quest.
		Walk.To(outpost, chamber);
		Walk.Interact(quest.questGiver);
		Assert.Equal(enQuestStatus.active, quest.questStatus);
		Assert.StartsWith("<i>New Quest: The Restless Dead</i>", DialogC.inst.dialog.GetText);
		Walk.CloseDialogs();
		// Back to him too early: the return objective stays hidden behind the chamber.
		Walk.Interact(quest.questGiver);
		Assert.Contains("Youn sees you have yet to complete the quest", EngineHost.ScreenTexts());
		Assert.Equal(enQuestStatus.hidden, back.status);
		Walk.CloseDialogs();

		// Entering the chamber completes its own quest; clearing it (its two skeletons) completes both objectives.
		Walk.Into(chamber);
		Assert.Equal(enQuestStatus.completed, found.questStatus);
		Assert.True(Shows("<i>The Hidden Chamber - Completed!</i>"));
		Assert.StartsWith("You have found the Guardians", DialogC.inst.dialog.GetText);
		Walk.CloseDialogs();
		// Clearing the chamber means killing both skeletons, which meets the kill count too.
		Walk.Clear(chamber);
		Assert.Equal(enQuestStatus.completed, kill.status);
		Assert.Equal(enQuestStatus.completed, clear.status);
		Assert.Equal(enQuestStatus.active, back.status);
		Assert.Equal(enQuestStatus.active, quest.questStatus);

		// Back to the warden: completed, paid.
		Walk.To(outpost);
		Loot before = Player.inst.loot;
		// Amounts copied out before the hand-in; the reward is 20 gold and 10 essence.
		float money = before.money, essence = before.essence;
		Walk.Interact(quest.questGiver);
		Assert.Equal(enQuestStatus.completed, quest.questStatus);
		Assert.Equal(money + 20, Player.inst.loot.money);
		Assert.Equal(essence + 10, Player.inst.loot.essence);
		Assert.True(Shows("<i>The Restless Dead - Completed!</i>"));
	}

	// A quest left behind on the next level is destroyed: it and its objectives no longer react to the game's events.
	[Fact]
	public void AQuestLeftBehindNoLongerProgresses()
	{
		Walk.IntoLevel();
		Quest quest = Object.FindObjectsOfType<Quest>().Single(q => q.questGiver);
		Walk.To(Walk.Room(r => r is OutPostRoom), Walk.Room(r => r is QuestRoom));
		Walk.Interact(quest.questGiver);
		Walk.CloseDialogs();
		QuestObjective kill = quest.objectives[0];
		Assert.Equal(enQuestStatus.active, kill.status);

		GameC.inst.NextLevel();
		Assert.True(Play.StepUntil(() => GameC.isLoadingScreen, 120));
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		// A destroyed Unity object compares equal to null.
		Assert.True(quest == null);
		Walk.CloseDialogs();
		Walk.Ready();
		// More than one enemy, so these kills would meet the kill count had the quest lived.
		Room fight = Walk.Room(r => r.roomEnemies.Count > 1 && !(r is QuestRoom));
		Walk.To(fight);
		Walk.Clear(fight);
		// Still active: the new level's kills gave no progress.
		Assert.Equal(enQuestStatus.active, kill.status);
		// No handler is left on a destroyed Quest.
		Assert.DoesNotContain(Player.interactEvent.GetInvocationList(), d => d.Target is Quest q && !q);
		Assert.DoesNotContain(QuestObjective.QuestStatusChanged.GetInvocationList(), d => d.Target is Quest q && !q);
	}
}
