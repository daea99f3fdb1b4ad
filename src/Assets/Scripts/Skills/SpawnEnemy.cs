/*
 * Summons a copy of enemyToSpawn at a spot chosen during the cast. The spot is half a radius ahead
 * of a moving target, or a random point minDistFromCaster from the caster when spawnNextToCaster
 * is set, and it is never closer to the caster than minDistFromCaster. StartCast picks the spot
 * and shows scaled targeting particles for the cast time. ContinueChannel re-aims the spot, and
 * SkillEffect spawns the enemy marked as summoned.
 */
using UnityEngine;
using UnityEngine.UI;
using NsSkill;

namespace NsSkill {
	public class SpawnEnemy : Skill {

		public Enemy enemyToSpawn;
		public bool spawnNextToCaster;
		public float minDistFromCaster;

		public SpawnEnemy():base(){
			range = 10f;
			skillName = "Spawn enemy";

			castWhileMoving = false;

			baseCastTime = 1.1f;
			effectTime = 0.9f;
			baseCoolDown = 3f;
			power = 1f;
			radius = 1.5f;

			animId = enAnimID.spell_notarget;
			launchTransform = enAttach.leftHand;
		}

		protected override void Awake()
		{
			base.Awake();
			canCastOutsideRange = true;
		}

		public override string DescriptionMiddlePart()
		{
			string str = string.Empty;
			str += string.Format("\nSpawns a {0} up to {1} units away.", enemyToSpawn.entityName, range);
			return str;
		}

		protected override void StartCast (Entity SkillTarget, Vector3 TargetPos)
		{
			base.StartCast (SkillTarget, TargetPos);

			if(target)
			{targetPos += target.moveDirection.normalized * radius/2;}

			if(spawnNextToCaster)
			{
				// A new random direction is picked on each call, so the spot also moves each time
				// ContinueChannel runs.
				targetPos = owner.pos + VectorUtility.V3fromV2(minDistFromCaster * Random.insideUnitCircle.normalized, 0f);
			} else if((targetPos - owner.pos).magnitude < minDistFromCaster)
			{
				// Example: with the caster at the origin, a point 1 away and a minimum of 3, the
				// point is pushed out to 3 along the same direction. A point exactly on the caster
				// stays there, because a zero vector normalizes to zero.
				targetPos = owner.pos + minDistFromCaster * (targetPos - owner.pos).normalized;
			}

			GameObject obj = Instantiate(targetingParticles, targetPos, Quaternion.identity);
			obj.transform.localScale *= radius;
			ParticleManager.DestroyParticleObj(obj, baseCastTime);
		}

		protected override void ContinueChannel ()
		{
			base.ContinueChannel ();

			if(target)
			{
				// Unlike StartCast, this resets to the target's current position before adding the
				// lead, so the offset does not build up.
				targetPos = target.pos;
				targetPos += target.moveDirection.normalized * radius/2;
			}

			if(spawnNextToCaster)
			{
				targetPos = owner.pos + VectorUtility.V3fromV2(minDistFromCaster * Random.insideUnitCircle.normalized, 0f);
			} else if((targetPos - owner.pos).magnitude < minDistFromCaster)
			{
				targetPos = owner.pos + minDistFromCaster * (targetPos - owner.pos).normalized;
			}
		}
			
		public override void SkillEffect ()
		{
			Effect.Create(effectParticles, targetPos);
			Enemy enemy = Enemy.Spawn(enemyToSpawn, targetPos, owner.rot);
			enemy.enemyVars.isSummoned = true;
		}
	}
}
