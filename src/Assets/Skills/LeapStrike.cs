/*
 * Melee strike that takes the caster out of physics and throws it along an arc toward targetPos
 * partway through the cast. Physics is turned back on and the caster snapped to height 0 when the
 * effect fires or the cast ends.
 */
using UnityEngine;

namespace NsSkill
{
    public class LeapStrike : MeleeAttack
    {
        Vector3 leapVector;
        Vector3 direction;
        Vector3 velocity;

        public float leapDelayPercentage;

        bool initialized;

        public int heightMultiplier = 2;

        public LeapStrike()
        {
            leapDelayPercentage = 0.3f;
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            initialized = false;
        }

        public override void Refresh()
        {
            base.Refresh();

            // The leap runs once TimeRemainingPerc falls below 1 - leapDelayPercentage (0.7 by
            // default) and while it is still above 0.
            if (casting && !GameC.paused && skillEffectTimer.TimeRemainingPerc < 1f - leapDelayPercentage &&
                skillEffectTimer.TimeRemainingPerc > 0f)
            {
                // Runs once per cast, since StartCast clears initialized. The flat leap vector is
                // shortened by max(damageRange * 0.4, 1); with damageRange 1.5 the caster lands 1
                // unit short. Vertical launch speed and gravity are both scaled by
                // heightMultiplier.
                if (!initialized)
                {
                    initialized = true;
                    owner.ActivatePhysics(false);

                    leapVector = targetPos - owner.pos;
                    leapVector.y = 0;
                    leapVector -= leapVector.normalized * Mathf.Max(damageRange * 0.4f, 1f);

                    velocity = VectorUtility.PhysicsThrowDirection(leapVector, skillEffectTimer.interval * (1 - leapDelayPercentage));
                    velocity.y *= heightMultiplier;
                }

                velocity += Physics.gravity * Time.deltaTime * heightMultiplier;

                owner.transform.Translate(velocity * Time.deltaTime, Space.World);
            }


        }

        protected override void EndCast(bool interrupted = false)
        {
            base.EndCast(interrupted);

            // Must reset physics before reset the y translate.
            owner.ActivatePhysics(true);

            // Drops the caster back to height 0 by translating down by its current y.
            owner.transform.Translate(Vector3.up * -owner.pos.y);
        }

        public override void SkillEffect()
        {
            base.SkillEffect();

            owner.ActivatePhysics(true);

            owner.transform.Translate(Vector3.up * -owner.pos.y);
        }


        public override string DescriptionMiddlePart()
        {
            string s = base.DescriptionMiddlePart();
            s += string.Format(" Leap through the air towards enemy before striking.");

            return s;
        }
    }
}
