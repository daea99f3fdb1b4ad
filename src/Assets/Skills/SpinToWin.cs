/*
 * Spinning area attack that turns the caster through 1 + bonusRounds full circles over the cast
 * and hits everything within radius 1 + bonusRounds times.
 */
using UnityEngine;

namespace NsSkill
{
    public class SpinToWin : Skill
    {
        public int bonusRounds;

        private int remainingSpins;

        public SpinToWin()
        {
            radius = 2.2f;

            range = radius;

            skillName = "Spin to win!";
            castWhileMoving = true;

            baseCastTime = 0.25f;
            effectTime = 0.15f;
            baseCoolDown = 1f;

            power = 2f;
            manaCost = 3f;

            animId = enAnimID.spin;

            enemyVars.priority = 5f;
            launchTransform = enAttach.origin;
        }

        protected override void Awake()
        {
            base.Awake();

            canCastOutsideRange = true;
        }

        public override void Refresh()
        {
            base.Refresh();

            // Degrees per second for 1 + bonusRounds turns over modifiedCastTime, floored at 0.1
            // s; the 0.25 s default with one bonus round gives -2880.
            float speed = -360f * (1 + bonusRounds) / Mathf.Max(0.1f, modifiedCastTime);

            owner.transform.RotateAround(owner.pos, Vector3.up, speed * Time.deltaTime);
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            // The effect interval is divided by the number of rounds, so one bonus round halves
            // it.
            skillEffectTimer.SetInterval(skillEffectTimer.interval / (1 + bonusRounds));
            remainingSpins = bonusRounds;
        }

        public override void SkillEffect()
        {
            ArrayHitTarget(GetHitTargetsInSphere(owner.pos, radius));

            // Restarting the timer fires SkillEffect again, so the total damage matches the
            // description's power * (1 + bonusRounds).
            if (remainingSpins > 0)
            {
                remainingSpins--;

                skillEffectTimer.Start();
            }
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.melee, this);
        }

        public override string DescriptionMiddlePart()
        {
            string s = string.Empty;
            s += string.Format("\nSpin, striking enemies around you for {0} damage within a radius of {1}", power * (1 + bonusRounds), radius);

            return s;
        }
    }
}
