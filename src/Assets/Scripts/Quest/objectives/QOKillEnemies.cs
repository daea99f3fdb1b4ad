/*
 * Counts kills of entities whose original tag equals the player's hostile tag, and completes once
 * requiredAmount is reached.
 */
using UnityEngine;

namespace NsQuest
{
	public class QOKillEnemies : QuestObjective
	{
		public int requiredAmount;
		int count;
		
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
				// The count stops at requiredAmount, so progress never shows more than the goal.
				// With requiredAmount 3, the third hostile kill completes the objective.
				if(killed.originalTag == Player.inst.hostileTag && count < requiredAmount)
				{
					count++;
				}
				if(count >= requiredAmount)
				{
					CompleteObjective();
				}
			}
		}
		
		public override string Description ()
		{
			string str = string.Format("Kill any enemies {0}/{1}", count, requiredAmount);
			str += StatusText;
			return str; 
		}
	}
}
