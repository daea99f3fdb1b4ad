/*
 * Periodic area damage around the owner. The effect adds a buff to the owner with
 * `hasEffectOnTick` set and `tickFreq` as its tick interval. `EffectFromBuff` shows particles and
 * hits every target within `radius` of the owner for `modifiedPower` as melee damage.
 */
using UnityEngine;

namespace NsSkill
{
    public class DamageAura : SelfBuff
    {
        public float tickFreq;

        public DamageAura()
        {
            tickFreq = 1;

            // This lets repeated ticks damage a target the skill has already hit.
            canHitSameTargetMultipleTimes = true;
        }

        public override void SkillEffect()
        {
            Buff buff = new SkillEffectOnBuff(owner, this, selfBuffVars.buffDuration, selfBuffVars.buffParticles, false, false);
            buff.tickFreq = tickFreq;
            buff.attachTransforms = selfBuffVars.GetAttachs(true);
            buff.hasEffectOnTick = true;
            owner.buffManager.AddBuff(buff, true);
        }

        public override void EffectFromBuff()
        {
            Effect.Create(effectParticles, owner.pos, 0f, true);
            ArrayHitTarget(GetHitTargetsInSphere(owner.pos, radius));
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.melee, this);
        }

        public override string DescriptionMiddlePart()
        {
            // The text shows base `power`, not `modifiedPower`.
            return string.Format("Surround yourself in flames, dealing {0} damage to surrounding enemies every {1} seconds for {2} seconds.", power, tickFreq, selfBuffVars.buffDuration);
        }
    }
}
