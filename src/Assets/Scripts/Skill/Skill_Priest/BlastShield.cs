/*
 * Absorb shield variant whose buff calls back into the skill. `EffectFromBuff` shows particles and
 * hits every target within `radius` of the owner. `DoDamage` deals `blastPower` scaled by the same
 * ratio that modified `power`. The AI priority depends only on missing health.
 */
using UnityEngine;

namespace NsSkill
{
    public class BlastShield : AbsorbShield
    {
        public float blastPower;

        public BlastShield()
        {
            skillName = "Blasting Shield";
        }

        public override string DescriptionMiddlePart()
        {
            string text = base.DescriptionMiddlePart();
            text += string.Format(" If the shield expires without being broken, deal {0} damage with a radius of {1} around you.", blastPower, radius);
            return text;
        }

        public override float GetPriority(out Entity skillTarget, out Vector3 skillPos)
        {
            skillTarget = owner;
            skillPos = skillTarget.pos;
            if (!CanCast(skillTarget))
            {
                return -1;
            }

            // At 50% health this gives 0.4 times `enemyVars.priority`; above 90% health it is
            // negative.
            float priority = (0.9f - owner.health.AmountPercentage) * enemyVars.priority;
            return priority;
        }

        public override void SkillEffect()
        {
            AddSelfBuff(selfBuffVars);

            // Unlike the base shield, no first hit is run on the owner here.
            owner.buffManager.AddBuff(new BlastShieldBuff(owner, modifiedPower, selfBuffVars.buffDuration, this, selfBuffVars.buffParticles, false), true);
            // The hit list is cleared at cast, so the later blast can hit targets this skill has
            // already hit.
            targetsHitBySkill.Clear();
        }

        public override void EffectFromBuff()
        {
            Effect.Create(effectParticles, owner.pos, 0f, true);
            ArrayHitTarget(GetHitTargetsInSphere(owner.pos, radius));
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            // For example, `power` 2, `modifiedPower` 3 and `blastPower` 10 give 10 × 1.5 = 15
            // damage.
            owner.DoDamage(targetHit, blastPower * (modifiedPower / power), enAttackType.melee, this);
        }
    }
}
