/*
 * Enchant effect that acts on a hittable target. It deals power as reaction damage to enemies or
 * heals friendly entities for half the power, then plays particles at the target.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectBonusDamage : EnchantEffect
    {
        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            if (SkillUtility.TargetCanBeHit(owningGear.owner, targetHit))
            {
                if (owner.TargetIsFriendly(targetHit))
                {
                    // Healing needs an Entity, so a friendly DamageableObject that is not an
                    // Entity gets only the particle effect.
                    var e = targetHit as Entity;
                    if (e)
                    {
                        // Friendly targets get half the power; for example, power 8 heals 4.
                        e.TakeHealing(power * .5f);
                    }
                }
                else
                {
                    owner.DoDamage(targetHit, power, enAttackType.reaction);
                }

                Effect.Create(particleEffect, targetHit.pos, 0, true);
            }
        }

        public override string description
        {
            get
            {
                return string.Format("{0}% chance on hit to deal {1} bonus damage ", effectChanceText, power);
            }
        }
    }
}
