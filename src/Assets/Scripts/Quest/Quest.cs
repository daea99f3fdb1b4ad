/*
 * Runs one quest as a component that survives scene loads but destroys itself when a different
 * level loads. Init records the level and subscribes to objective status changes and, when a giver
 * is set, to player interactions. It then replaces the objectives array with runtime copies plus
 * generic clear-room and return-to-giver objectives. Interacting with the giver while the quest is
 * inactive activates it and opens its start dialog. Objective completions and interactions recheck
 * completion, and the first time all objectives are done the quest is marked completed and
 * OnQuestCompleted runs.
 */
using UnityEngine;
using System.Collections.Generic;
using NsMap;
using NsPersistance;

namespace NsQuest
{
	public class Quest : MonoBehaviour 
	{
		public bool isEnabled = true;
		public bool hiddenQuest;
		/// <summary>
		/// Only quests with this flag are disabled by UpdateQuestList when the loaded level differs
		/// from the one recorded in Init.
		/// </summary>
		[HideInInspector]
		public bool currentLevelOnly = true;
		public bool completeWhenReturnedToQuestgiver = true;
		public enQuestStatus questStatus;
		public string questName;
		public string questDescription;
		public QuestGiver questGiverPrefab;
		/// <summary>
		/// Must be assigned before Init runs, or the quest never subscribes to interactions.
		/// </summary>
		[HideInInspector]
		public QuestGiver questGiver;
		public string startText;
		public string completedText;
		public Room[] roomPrefabsToClear;
		public QuestObjective[] objectives;
		int levelNumber;
		public Loot rewardLoot;
		public NsGear.Item[] rewardItems;
		
		bool initialized;
		
		/// <summary>
		/// Both start with an empty delegate, so they can be invoked without a null check.
		/// </summary>
		public static Delegates.QuestEvent QuestCompletedEvent = delegate{};
		public static Delegates.QuestEvent QuestGainedEvent = delegate{};
		
		void OnLevelWasLoaded()
		{
			// Destroy is deferred to the end of the frame, so UpdateQuestList still finds this
			// quest and, if it is level-bound, disables it before the list is refreshed.
			if(initialized && levelNumber != Application.loadedLevel)
			{
				Destroy(gameObject);	
				UpdateQuestList();
			}
		}
		void Start()
		{
			// Skipped when Init was already called directly, so subscriptions and objective copies
			// are not made twice.
			if(!initialized) Init();
		}
		
		public void Init()
		{
			initialized = true;
			DontDestroyOnLoad(gameObject);
			levelNumber = Application.loadedLevel;
			// The event is static and fires for objectives of every quest, so each quest rechecks
			// its own objectives on any completion.
			QuestObjective.QuestStatusChanged += ObjectiveCompleted;
			if(questGiver)
				Player.interactEvent += Reveal;
			SetObjectives();
		}

		void OnDestroy()
		{
			QuestObjective.QuestStatusChanged -= ObjectiveCompleted;
			Player.interactEvent -= Reveal;
		}
		
		void Reveal(IInteractable inta)
		{
			// Only an interaction with the giver while the quest is inactive starts it. Any
			// interaction, with the giver or not, still runs CheckCompletion.
			if(inta == (IInteractable)questGiver && questStatus == enQuestStatus.inactive)
			{	
				questStatus = enQuestStatus.active;
				ActivateObjectives();
				DialogC.inst.StartDialog(new QuestDialog(this,false));
			}
			CheckCompletion();
		}
		
		void SetObjectives()
		{
			List<QuestObjective> newObjectives = new List<QuestObjective>();
			// Each template is copied onto this GameObject and initialized against this quest;
			// afterwards the array holds only the copies.
			foreach(QuestObjective objective in objectives)
			{
				QuestObjective actualQuestObj = (objective.CopyComponent(gameObject) as QuestObjective);
				actualQuestObj.Init(this);
				newObjectives.Add(actualQuestObj);
			}
			//Add "Generic Objectives"
			//Rooms
			if(roomPrefabsToClear.Length > 0)
			{
				QOClearRoom roomQuest = gameObject.AddComponent<QOClearRoom>();
				roomQuest.questRoomPrefabs = roomPrefabsToClear;
				roomQuest.Init(this);
				newObjectives.Add(roomQuest);
			}
			
			// The return-to-giver objective requires the last objective added before it. With
			// templates and rooms to clear, it opens once the QOClearRoom is done; with no other
			// objectives it has no requirement.
			if(completeWhenReturnedToQuestgiver && questGiver)
			{
				QOInteract intr = gameObject.AddComponent<QOInteract>();
				QuestObjective required = newObjectives.Count > 0 ? newObjectives[newObjectives.Count-1] : null;
				// interactTarget is set before Init because QOInteract completes itself at once
				// when it has no target.
				intr.interactTarget = questGiver;
				intr.Init(this, required);
				newObjectives.Add(intr);
			}
			objectives = newObjectives.ToArray();
		}
		
		void ActivateObjectives()
		{
			// Objectives whose requirement is not yet completed keep their current status.
			foreach(QuestObjective qo in objectives)
			{
				if(qo.status != enQuestStatus.completed)
				{
					if(qo.requiredObjective == null)
						qo.status = enQuestStatus.active;
					else
					{
						if(qo.requiredObjective.status == enQuestStatus.completed)
							qo.status = enQuestStatus.active;
					}
				}
			}
		}
		
		public void ObjectiveCompleted(QuestObjective completedObjective)
		{
			CheckCompletion();
		}
				
		public void CheckCompletion()
		{
			// Returns at the first unfinished objective, so an empty array counts as all done.
			foreach(QuestObjective qo in objectives)
			{
				if(qo.status != enQuestStatus.completed)
				{
					return;
				}
			}
			if(questStatus != enQuestStatus.completed) //dont complete twice
			{
				questStatus = enQuestStatus.completed;
				OnQuestCompleted();
			}
			return;
		}
		
		public virtual void OnQuestCompleted()
		{
			// Hidden quests get neither the message nor the loot here.
			if(!hiddenQuest)
			{
				string ms = "<i>"+questName+" - Completed!</i>\n"+completedText+"\n\nRewards: \n"+rewardLoot.Description(" ");
				// Shown for 2.5 s at font size 26, 100 pixels above screen centre, since GUI y
				// grows downward.
				FloatingScreenText.Create(ms, EGUI.screenRect.center - Vector2.up*100, 26, 2.5f);
				GameC.inst.GainLoot(rewardLoot);
			}
		}
		
		public string GetDescription()
		{
			string str = string.Empty;
			// Inactive quests give an empty string, and completed or failed ones only the bold
			// name and a tag. Active ones add the description and one line for every objective
			// that is not inactive.
			if(questStatus != enQuestStatus.inactive)
			{
				str += "<b>" + questName + "</b>";
				if(questStatus == enQuestStatus.completed)
				{
					str += " (completed)";
				}
				else if(questStatus == enQuestStatus.failed)
				{
					str += " (failed)";
				}
				else
				{
					if(questDescription != string.Empty)
						str += "\n" + questDescription;
					foreach(QuestObjective obj in objectives)
					{
						if(obj.status != enQuestStatus.inactive)
							str += "\n-"+obj.Description();
					}
				}
			}
			return str;
		}
		
		public static Quest AddQuest(Quest questToCreate)
		{
			// The clone starts at the origin; its Start calls Init unless the caller has already
			// done so.
			return Instantiate(questToCreate, Vector3.zero, Quaternion.identity);
		}

		#region quest marker management
		public static void UpdateQuestList()
		{
			foreach(Quest q in FindObjectsOfType<Quest>())
			{
				// Quests not bound to one level stay enabled across levels.
				if(q.currentLevelOnly && q.levelNumber != Application.loadedLevel)
				{
					q.isEnabled = false;
				}
			}
			HelpGUI.inst.UpdateQuestList();
		}
		#endregion
	}
}
