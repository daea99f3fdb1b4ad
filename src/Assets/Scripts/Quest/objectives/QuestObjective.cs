/*
 * Base for quest objectives. Each one tracks its status and an optional required objective. Every
 * initialized objective listens to the shared static event and rechecks whether its requirement
 * has been met.
 */
using UnityEngine;

namespace NsQuest
{
	public abstract class QuestObjective : MonoBehaviour 
	{
		[HideInInspector]
		public Quest quest;
		public enQuestStatus status;
		[HideInInspector]
		public QuestObjective requiredObjective;
		
		public delegate void QuestStatusChangeEvent(QuestObjective questObjective);
		public static QuestStatusChangeEvent QuestStatusChanged;
		
		/// <summary>
		/// True only while both this objective and its owning quest are active.
		/// </summary>
		public bool isActive { get {return status == enQuestStatus.active && quest.questStatus == enQuestStatus.active;} }
		
		public virtual void Init(Quest Owner, QuestObjective RequiredObjective = null)
		{
			quest = Owner;
			requiredObjective = RequiredObjective; 
			// Status is set before subscribing, so the objective starts active or hidden according
			// to its requirement.
			CheckStatus();
			QuestStatusChanged += CheckStatus;
		}

		protected virtual void OnDestroy()
		{
			QuestStatusChanged -= CheckStatus;
		}
		
		public virtual void CheckStatus(QuestObjective completedObjective = null)
		{
			// Completed objectives never change; the others stay hidden until their requirement
			// completes.
			if(status != enQuestStatus.completed)
			{
				if(requiredObjective == null || requiredObjective.status == enQuestStatus.completed)
					status = enQuestStatus.active;
				else
					status = enQuestStatus.hidden;
			}
		}
		public void CompleteObjective()
		{
			// Only an active objective can complete, so hidden objectives and repeated calls do
			// nothing.
			if(status == enQuestStatus.active)
			{
				status = enQuestStatus.completed;
				QuestStatusChanged(this);
			}
		}
		
		public virtual string Description()
		{
			return "Do Something. Whatever. It's up to you. You can't complete this crappy objective anyway.";
		}
		protected string StatusText
		{
			get
			{
				string st = string.Empty;
				switch(status)
				{
				case enQuestStatus.completed:
					st += " (completed)";
					break;
				case enQuestStatus.failed:
					st += " (failed)";
					break;
				}
				return st;
			}
		}
	}
}
