/*
 * Enchant effect that heals the gear owner by the full effect power and plays particles at the
 * owner, whatever was hit.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectSelfHeal : EnchantEffect
    {
        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            owner.TakeHealing(power);

            Effect.Create(particleEffect, owner.pos, 0, true);
        }

        public override string description
        {
            get
            {
                return string.Format("{0}% chance on hit to heal self for {1}.", effectChanceText, power);
            }
        }
    }
}
