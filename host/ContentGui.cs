// Does Unity's part: the content of what the player sees (jobs D), built in code as the assets that Unity's editor
// would hold, with the fields that its inspector would set: the outpost's quest (its quest giver, an objective, the
// quest room to clear, and in that room a quest found by entering it), the outpost's room-enter dialog, the health
// potion's light effect, and the pointer calls that show the GUI's tooltips. Art is a blank placeholder.
using NsGUI;
using NsMap;
using NsQuest;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public static partial class Content
	{
		public static Quest outpostQuest;           // the crypt map's alwaysQuests: its QuestGiver stands in the outpost

		// Called by Build, after the map assets.
		static void Gui()
		{
			crypt.outPostPrefab.roomEnterDialog = Dialog("Outpost Enter", "The Outpost", "A warden keeps watch by the fire.>He waves you over.");
			crypt.alwaysQuests = new[] { OutpostQuest() };
			healthPotion.GetComponent<RestoreHealth>().useEffect = HealingLight();
		}

		// "The Restless Dead": given by the warden; kill two enemies and clear the Hidden Chamber (QOClearRoom, from
		// roomPrefabsToClear), then return to the warden (the QOInteract that Quest adds).
		static Quest OutpostQuest()
		{
			QuestGiver warden = P("Warden").AddComponent<QuestGiver>();
			warden.interactionText = "Talk to the warden";

			QOKillEnemies kill = P("Objective Kill Two").AddComponent<QOKillEnemies>();
			kill.requiredAmount = 2;

			outpostQuest = P("Quest The Restless Dead").AddComponent<Quest>();
			outpostQuest.questName = "The Restless Dead";
			outpostQuest.questDescription = "The warden asks you to put the dead to rest.";
			outpostQuest.startText = "The dead walk in the Hidden Chamber. Put two of them to rest and clear the chamber.";
			outpostQuest.completedText = "The warden thanks you.";
			outpostQuest.questGiverPrefab = warden;
			outpostQuest.objectives = new QuestObjective[] { kill };
			outpostQuest.roomPrefabsToClear = new Room[] { HiddenChamber() };
			outpostQuest.rewardLoot = new Loot(20, 10, 5);
			return outpostQuest;
		}

		// The quest room: two skeletons (EnemySpawners under "Enemies"), the lair's dialog on entering, and a quest of
		// its own that is done on entering it (QOEnterRoom pointing at the room itself).
		static QuestRoom HiddenChamber()
		{
			QuestRoom chamber = NewRoom<QuestRoom>("Hidden Chamber");
			chamber.roomName = "the Hidden Chamber";
			chamber.roomDial = enRoomDialog.bossLair;
			chamber.placementPreference.connectedRoomsPreference = -1;   // out of the way: a dead end where there is one
			for (int i = 0; i < 2; i++)
			{
				EnemySpawner spawner = P("Skeleton Spawner", chamber.enemyParent).AddComponent<EnemySpawner>();
				spawner.en = skeleton;
				spawner.transform.localPosition = new Vector3(-1.5f + 6 * i, 0, 4.5f);
			}

			GameObject go = P("Quest The Hidden Chamber", chamber.transform);
			QOEnterRoom enter = go.AddComponent<QOEnterRoom>();
			enter.room = chamber;
			Quest found = go.AddComponent<Quest>();
			found.questName = "The Hidden Chamber";
			found.questStatus = enQuestStatus.active;
			found.completedText = "You have found the Hidden Chamber.";
			found.objectives = new QuestObjective[] { enter };
			found.rewardLoot = new Loot(0, 0, 5);
			return chamber;
		}

		// The health potion's use effect: particles and a light that the brightness setting scales (LightEffect adds
		// its LightControl).
		static GameObject HealingLight()
		{
			GameObject go = P("Healing Light");
			go.AddComponent<ParticleSystem>().startLifetime = 1f;
			go.AddComponent<Light>().intensity = 2f;
			go.AddComponent<LightEffect>();
			return go;
		}

		// The pointer calls that the inspector sets on a GUI object with a tooltip (an EventTrigger: enter starts the
		// hover, exit ends it).
		public static void HoverTip(GameObject go, ToolTip tip)
		{
			EventTrigger trigger = go.AddComponent<EventTrigger>();
			EventTrigger.Entry enter = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
			enter.callback.AddPersistentListener(tip, "StartHover");
			EventTrigger.Entry exit = new EventTrigger.Entry { eventID = EventTriggerType.PointerExit };
			exit.callback.AddPersistentListener(tip, "EndHover");
			trigger.triggers.Add(enter);
			trigger.triggers.Add(exit);
		}
	}
}
