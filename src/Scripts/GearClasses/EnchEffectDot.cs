/*
 * Enchant effect that puts a damage-over-time debuff on a hittable, non-friendly target. The
 * debuff is built from the effect power and dotDuration, and particles play at the target.
 */
using System;
using System.Linq;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectDot : EnchantEffect
    {
        public float dotDuration;
        public GameObject dotParticles;

        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            if (SkillUtility.TargetCanBeHit(owningGear.owner, targetHit) &&
                !owner.TargetIsFriendly(targetHit))
            {
                // The duration is floored at 1 second, and the value passed is the power split
                // over that duration: power 8 over 4 seconds gives 2, and a duration of 0 becomes
                // 1 second with the full 8.
                var dot = new DotDebuff(owner, power / Mathf.Max(1, dotDuration), Mathf.Max(1, dotDuration), .5f,
                    null, 1, dotParticles);
                var entity = targetHit as Entity;
                // Only Entities have a buff manager, so other damageable objects get the particles
                // but no debuff.
                if (entity)
                {
                    entity.buffManager.AddBuff(dot);
                }
                Effect.Create(particleEffect, targetHit.pos, 0, true);
            }
        }

        public override string description
        {
            get
            {
                return string.Format("{0}% chance to poison enemy for {1} damage over {2} seconds.",
                    effectChanceText, power, dotDuration);
            }
        }
    }
}
