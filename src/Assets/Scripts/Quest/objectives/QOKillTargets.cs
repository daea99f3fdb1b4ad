/*
 * Tracks specific entities and completes when requiredAmount of them have died. Each target is
 * counted once through its killed flag.
 */
using UnityEngine;

namespace NsQuest
{
	public class QOKillTargets : QuestObjective 
	{
		public int requiredAmount;
		public int count;
		public TargetProgress[] targets;
		public bool[] progress;

		/// <summary>
		/// Pairs a target entity with whether its death has already been counted.
		/// </summary>
		public class TargetProgress
		{
			public Entity target;
			public bool killed;

			public TargetProgress(Entity targ)
			{
				target = targ;
				killed = false;
			}
		}
		
		public override void Init(Quest Owner, QuestObjective RequiredObjective = null)
		{
			base.Init(Owner, RequiredObjective);
			Entity.EntityKilledEvent += EnemyKilledDelegate;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Entity.EntityKilledEvent -= EnemyKilledDelegate;
		}
		
		public void EnemyKilledDelegate(Entity killed)
		{
			if(status == enQuestStatus.active && quest.questStatus == enQuestStatus.active)
			{			
				foreach(TargetProgress trgt in targets)
				{
					// Only the first matching entry is checked; the killed flag keeps a repeated
					// event for the same entity from counting twice.
					if(killed == trgt.target)
					{
						if(!trgt.killed)
							count++;
						trgt.killed = true;
						break;
					}
				}
				// Checked after every kill event, whether it matched a target or not.
				if(count >= requiredAmount)
				{
					CompleteObjective();
				}
			}
		}
		
		public override string Description ()
		{
			string str = string.Empty;
			foreach(TargetProgress c in targets)
			{
				str += c.target.entityName + (c.killed ? " (Completed)" : string.Empty)+"\n";
			}
			str += StatusText;
			return str;
		}
	}
}
