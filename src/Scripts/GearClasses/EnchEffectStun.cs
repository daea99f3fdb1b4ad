/*
 * Enchant effect that stuns a hittable, non-friendly Entity for stunDuration seconds. Particles
 * play at the target, turned to face away from the owner.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectStun : EnchantEffect
    {
        public float stunDuration = 0.2f;

        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            var entity = targetHit as Entity;
            if (SkillUtility.TargetCanBeHit(owningGear.owner, targetHit) && !owner.TargetIsFriendly(targetHit)
                && entity)
            {
                // The direction from owner to target orients the particles; normalizing keeps only
                // the direction and drops the distance.
                var vectorTowardsTarget = (targetHit.pos - owner.pos).normalized;
                Effect.Create(particleEffect, targetHit.pos, Quaternion.LookRotation(vectorTowardsTarget), true);

                entity.buffManager.AddBuff(new StunDebuff(owner, stunDuration, true));
            }
        }

        public override string description
        {
            get
            {
                return string.Format("{0}% chance on hit to stun for {1} seconds.",
                    effectChanceText, stunDuration);
            }
        }
    }
}
