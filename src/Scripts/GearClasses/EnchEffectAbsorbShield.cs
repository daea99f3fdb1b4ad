/*
 * Enchant effect that, when it fires, gives the gear owner an absorb buff with strength equal to
 * the effect power for buffDuration seconds, and plays particles at the owner. The hit target is
 * ignored.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectAbsorbShield : EnchantEffect
    {
        public GameObject buffParticles;
        public float buffDuration = 2;

        protected override void DoEffect(DamageableObject targetHit)
        {
            Buff b = new AbsorbBuff(owner, power, buffDuration, buffParticles, false);
            owner.buffManager.AddBuff(b);
            Effect.Create(particleEffect, owner.pos, owner.rot, true);
        }

        public override string description
        {
            get
            {
                // effectChanceText is already capped at 100, so a chance above 1 still reads as
                // 100%.
                return string.Format(
                    "{0}% chance on hit to gain absorb shield with strength of {1} " +
                    "for {2} seconds. ", effectChanceText, power, buffDuration);
            }
        }
    }
}
