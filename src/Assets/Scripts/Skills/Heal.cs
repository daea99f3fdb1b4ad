/*
 * Healing skill: a Player always heals itself, while enemy AI uses GetPriority to pick the most
 * urgent wounded ally in the active room. The cast goes through the Skill base: AttemptCast, then
 * StartCast turning toward the target, and Refresh aborting if the target dies. SkillEffect then
 * hits the target, and DoHit applies modifiedPower as healing.
 */
using UnityEngine;
using UnityEngine.UI;
using NsSkill;

namespace NsSkill
{
	public class Heal : Skill
	{
		public Heal() : base ()
		{
			enemyVars.priority = 3f;
			power = 3f;
			range = 8f;
			animId = enAnimID.spell_notarget;
			requiresTarget = true;
			hitAttach = enAttach.origin;
		}

		protected override void Awake()
		{
			base.Awake();
			// Set again after base.Awake, so the value holds whatever the base setup does.
			requiresTarget = true;
		}

		public override bool AttemptCast(Entity skillTarget, Vector3 TargetPos)
		{
			if(owner is Player)
			{
				skillTarget = owner;
			}
			return base.AttemptCast(skillTarget, TargetPos);
		}

		protected override void StartCast (Entity skillTarget, Vector3 TargetPos)
		{
			base.StartCast(skillTarget, TargetPos);
			if(target != owner)
			{
				MovementFuncs.RotateToPoint(owner, target.pos, false, 0.3f);
			}
		}

		public override void Refresh()
		{
			base.Refresh();
			// A dead target cancels the cast and starts only half of modifiedCoolDown.
			if(!target.alive)
			{
				Interrupt();
				TriggerCoolDown(modifiedCoolDown/2);
			}
		}

		public override void SkillEffect ()
		{
			if(target)
			{
				HitTarget(target);
			}
		}

		protected override void DoHit(DamageableObject targetHit)
		{
			base.DoHit(targetHit);

			Entity ent = targetHit as Entity;
			// Only Entity targets are healed; other damageable objects get just the base hit.
			if(!ent)return;

			ent.TakeHealing(modifiedPower, true);

		}

		public override float GetPriority (out Entity skillTarget, out Vector3 skillPos)
		{
			skillTarget = null;
			skillPos = Vector3.zero;

			Enemy[] entList;
			if(GameC.activeRoom)
			{
				entList = GameC.activeRoom.roomEnemies.ToArray();
			} else
			{
				entList = FindObjectsOfType<Enemy>();
			}

			float priority = 0f;
			foreach(Enemy ent in entList)
			{
				if(!ent.alive)continue;

				if(!CanCast(ent))continue;
				// Example: AmountPercentage 0.5, last hit 0.5 ago, priority 3 gives (0.4*1.5 +
				// 1.5)*3 = 6.3. An enemy at 0.95 that was not hit within the last 2 scores (-0.075
				// + 0)*3. That is below zero and never beats the starting 0, so the result can be
				// 0 with no target.
				float _healthDif= (0.9f - ent.health.AmountPercentage) * 1.5f;
				float priority_influencer = Mathf.Max(0f, 2f-ent.timeSinceLastDamageTaken);
				float _priority = _healthDif + priority_influencer;
				_priority *= enemyVars.priority;

				if(_priority > priority)
				{
					skillTarget = ent;
					priority = _priority;
				}
			}
			return priority;
		}	

		public override string DescriptionMiddlePart()
		{
			return base.DescriptionMiddlePart() + string.Format("Heals a friendly target for {0}. Only useful in combat as this can't bring health above current maximum.", power);
		}
	}
}
