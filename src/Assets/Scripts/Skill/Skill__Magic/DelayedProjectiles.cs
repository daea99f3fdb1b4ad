/*
 * Orb barrage. `LaunchCoroutine` places aim points along a line with a random horizontal
 * direction, centred on the target. It starts one `DelayedExplosion` per orb, spaced by
 * `delayBetweenProjectiles`. Each `DelayedExplosion` shows a marker and spawns an orb at the
 * launch attach point that rises for `delayBeforeLaunch`. The orb then flies straight to its aim
 * point over `travelTime`, bursts, and hits everything within `radius`.
 */
using System.Collections;
using UnityEngine;

namespace NsSkill
{
    public class DelayedProjectiles : Skill
    {
        public SkillVars skillVars;

        [System.Serializable]
        public struct SkillVars
        {
            /// <summary>
            /// This is a float compared against an int counter, so 2.5 fires three orbs.
            /// </summary>
            public float projectileAmount;
            public float delayBetweenProjectiles;
            public float delayBeforeLaunch;
            public float travelTime;
            /// <summary>
            /// The length of the line of aim points, centred on the target.
            /// </summary>
            public float lineLength;

            public GameObject projectilePrefab;
        }

        public DelayedProjectiles()
        {
            range = 10f;
            skillName = "Orb Barrage";

            castWhileMoving = false;

            // Overlapping orb blasts can each damage the same target.
            canHitSameTargetMultipleTimes = true;

            baseCastTime = 1f;
            effectTime = 0.7f;
            baseCoolDown = 3f;
            power = 10f;
            radius = 2f;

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
            string text = string.Empty;
            text += string.Format("\nSummon {1} orbs to strike enemies. Each orb deals {0} damage in a small radius.", power, skillVars.projectileAmount);
            return text;
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);
            if (target)
            {
                // Used only when there is no target at effect time, because `LaunchCoroutine` then
                // reads the target's current position.
                targetPos += target.moveDirection.normalized * radius / 2f;
            }
        }

        public override void SkillEffect()
        {
            StartCoroutine(LaunchCoroutine());
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.ranged, this);
        }

        IEnumerator LaunchCoroutine()
        {
            // Clearing `y` and renormalising gives a random horizontal direction.
            Vector3 lineDir = Random.onUnitSphere;
            lineDir.y = 0f;
            lineDir = lineDir.normalized;

            Vector3 initialTarget = target ? target.pos : targetPos;
            // Stepping back half the line length centres the line on the target.
            initialTarget -= lineDir.normalized * skillVars.lineLength * 0.5f;

            for (int i = 0; i < skillVars.projectileAmount; i++)
            {
                Vector3 randomDir = Random.onUnitSphere;
                randomDir.y = 0f;

                // `i` is divided as a float. With 5 orbs and length 4, orb 2 gets 2 / 4 × 4 = 2
                // units, the centre. `Mathf.Max` puts a single orb at the start. The jitter adds
                // up to 0.5 units.
                Vector3 currentAimPos = initialTarget + lineDir * (i / Mathf.Max(1f, skillVars.projectileAmount - 1f)) * skillVars.lineLength + randomDir * 0.5f;

                StartCoroutine(DelayedExplosion(currentAimPos));

                yield return new WaitForSeconds(skillVars.delayBetweenProjectiles);
            }
        }

        IEnumerator DelayedExplosion(Vector3 TargetPos)
        {
            var efObj = Instantiate(targetingParticles, TargetPos, Quaternion.identity);
            efObj.transform.localScale *= radius;
            // The marker lasts as long as the orb's rise plus its flight.
            ParticleManager.DestroyParticleObj(efObj, skillVars.delayBeforeLaunch + skillVars.travelTime);

            var projectile = Instantiate(skillVars.projectilePrefab, owner.GetAttach(launchTransform).position, Quaternion.identity);

            float delay = skillVars.delayBeforeLaunch;
            Vector3 direction = Random.onUnitSphere;
            // `Abs(y) + 1` keeps the rise direction pointing upward, with `y` between 1 and 2.
            direction.y = Mathf.Abs(direction.y) + 1f;

            projectile.transform.position += direction * 0.5f;
            projectile.transform.rotation = Quaternion.LookRotation(direction);

            while (delay > 0f)
            {
                delay -= Time.deltaTime;
                projectile.transform.position += direction * 3f * Time.deltaTime;
                yield return null;
            }

            delay = skillVars.travelTime;
            // The full offset is kept, so dividing by `travelTime` below covers it in that time;
            // `Mathf.Max` guards a zero travel time.
            direction = TargetPos - projectile.transform.position;
            projectile.transform.rotation = Quaternion.LookRotation(direction);

            while (delay > 0f)
            {
                // The loop ends once summed frame times pass `travelTime`, so the last step can
                // carry the orb slightly past the point.
                delay -= Time.deltaTime;
                projectile.transform.position += direction / Mathf.Max(0.01f, skillVars.travelTime) * Time.deltaTime;
                yield return null;
            }

            ParticleManager.DestroyParticleObj(projectile, 0);

            Effect.Create(effectParticles, TargetPos, 0f, true).transform.localScale *= radius;

            ArrayHitTarget(GetHitTargetsInSphere(TargetPos, radius));
            // The sound uses the skill's `targetPos` field lowered by 8 units, not this orb's aim
            // point.
            PlaySound(SkillSoundSet.enSo.specialEffect, targetPos - Vector3.up * 8);
        }
    }
}
