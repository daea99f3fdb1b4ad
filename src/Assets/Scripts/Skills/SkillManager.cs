/*
 * Holds an entity's skills and answers queries over them: whether any is casting, whether casting
 * blocks movement, and casting by slot index or by reference. The list defaults to seven empty
 * slots. Index-based UseSkill returns false for an empty slot, while AddSkill appends after the
 * slots and sets the skill's owner. TriggerGlobalCoolDown puts each skill not flagged
 * notOnGlobalCd on a shared cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using NsInput;

namespace NsSkill {
	public class SkillManager : MonoBehaviour {

		protected Entity owner;
		/// <summary>
		/// These start as empty lambdas, so they can be invoked without a null check.
		/// </summary>
		public Delegates.SkillEvent castStartedEvent = (a) => {};
		public Delegates.SkillEvent castFinishedEvent = (a) => {};

		public List<Skill> skillList = null;
		public Skill skillBeingCast;

		void Awake()
		{
			owner =  GetComponent<Entity>();
			if (skillList == null) {
				skillList = new List<Skill>(new Skill[7]);
			}
		}

		public bool CastingSkill()
		{
			foreach(Skill skill in skillList)
			{
				if (skill != null && skill.casting)
				{
					return true;
				}
			}
			return false;
		}

		public void InterruptSkills()
		{
			foreach(Skill skill in skillList)
			{
				if (skill != null && skill.casting)
				{
					skill.Interrupt();
				}
			}
		}

		public bool CanMove()
		{
			bool canmove = true;
			foreach(Skill skill in skillList)
			{
				if (skill != null && skill.casting && !skill.canMove)
				{ 
					canmove = false;
					break;
				}
			}
			return canmove;
		}

		public virtual bool UseSkill(int skillIndex, Entity target = null)
		{
			if(skillList[skillIndex] != null)
			{
				return skillList[skillIndex].AttemptCast(target, Vector3.zero);
			}
			return false;
		}

		public virtual bool UseSkill(int skillIndex, Vector3 targetPos)
		{
			if(skillList[skillIndex] != null)
			{
				return skillList[skillIndex].AttemptCast(null, targetPos);
			}
			return false;
		}

		public virtual bool UseSkill(Skill skill, Entity target = null)
		{
			if(skill != null)
			{
				return skill.AttemptCast(target, Vector3.zero);
			}
			return false;
		}

		public void TriggerGlobalCoolDown()
		{
			foreach(Skill s in skillList.Where(s=>s != null && !s.notOnGlobalCd))
			{
				// The length is 1 divided by the castSpeed mod, halved for a Player; for example,
				// a mod of 1.25 gives 0.8, or 0.4 for a Player.
				s.TriggerCoolDown(1f / owner.buffManager.GetMod(enBuffMod.castSpeed) * (owner is Player ? 0.5f : 1f));
			}
		}

		public void AddSkill(Skill skillToAdd)
		{
			// The Contains check prevents duplicates, and owner is assigned before
			// SkillsChangedEvent fires.
			if(!skillList.Contains(skillToAdd))
			{
				skillList.Add(skillToAdd);
				skillToAdd.owner = owner;
				owner.SkillsChangedEvent();
			}
		}

		public void RemoveSkill(Skill skillToRemove)
		{
			skillList.Remove(skillToRemove);
			// Fires even when the skill was not in the list.
			owner.SkillsChangedEvent();
		}
	}
}
