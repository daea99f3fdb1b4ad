/*
 * Area skill that marks a spot and explodes it later. `StartCast` shifts the target point half the
 * radius along the target's move direction and shows a marker scaled by `radius` for the cast time
 * plus the delay. `SkillEffect` waits `delayAfterEffectTime` of game time. Then, if the owner is
 * alive, it shows the blast and hits every target in the sphere for `modifiedPower` as ranged
 * damage.
 */
using System.Collections;
using UnityEngine;

namespace NsSkill
{
    public class DelayedBlast : Skill
    {
        public float delayAfterEffectTime;

        public bool multiplyProjectileSizeByRadius = true;

        public DelayedBlast()
        {
            range = 10f;
            skillName = "Delayed Blast";

            castWhileMoving = false;

            baseCastTime = 0.8f;
            effectTime = 0.7f;
            baseCoolDown = 2f;
            power = 2f;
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
            text += string.Format("\nCreate an explosion near an enemy within {1}, dealing {0} damage.", power, range);
            return text;
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);
            if (target)
            {
                // With `radius` 2 the point moves 1 unit along the target's move direction; a zero
                // move direction leaves it unchanged.
                targetPos += target.moveDirection.normalized * radius / 2f;
            }

            var efObj = Instantiate(targetingParticles, targetPos, Quaternion.identity);
            efObj.transform.localScale *= radius;
            // The marker stays for `modifiedCastTime` plus the delay, for example 0.8 + 1 = 1.8
            // seconds from cast start.
            ParticleManager.DestroyParticleObj(efObj, modifiedCastTime + delayAfterEffectTime);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Keeps turning the owner toward the point during the cast.
            MovementFuncs.RotateToPoint(owner, targetPos, true, 0.3f);
        }

        public override void SkillEffect()
        {
            // `Vector3` is a struct, so the coroutine keeps this copy even if `targetPos` changes
            // later.
            StartCoroutine(DelayedExplosion(targetPos));
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.ranged, this);
        }

        IEnumerator DelayedExplosion(Vector3 TargetPos)
        {
            yield return GameTime.WaitGameTime(delayAfterEffectTime);

            // A dead owner cancels the blast.
            if (!owner.alive)
            {
                yield break;
            }

            Effect.Create(effectParticles, TargetPos, 0f, true).transform.localScale *= radius;

            ArrayHitTarget(GetHitTargetsInSphere(TargetPos, radius));
            PlaySound(SkillSoundSet.enSo.specialEffect, TargetPos);
        }
    }
}
