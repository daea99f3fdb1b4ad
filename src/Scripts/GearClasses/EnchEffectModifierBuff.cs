/*
 * Enchant effect that adds a GenericModifierBuff built from buffMods, with the configured
 * particles and duration. The buff goes either to the owner or, when buffOnTarget is set, to the
 * hit Entity. Particles play on whoever receives it.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectModifierBuff : EnchantEffect
    {
        public BuffModifiers buffMods;
        public bool buffOnTarget;
        public GameObject buffParticles;
        public float buffDuration = 1;
        public string effectDescription = "gain speed boost";

        public EnchEffectModifierBuff()
        {
            // All eight modifier values start at 1; Inspector values replace them.
            buffMods = new BuffModifiers(1, 1, 1, 1, 1, 1, 1, 1);
        }

        protected override void DoEffect(DamageableObject targetHit)
        {
            // When buffOnTarget is set and the hit object is not an Entity, targetFinal is null
            // and the check below returns.
            var targetFinal = buffOnTarget ? targetHit as Entity : owner;
            // Even with buffOnTarget set, a hit that lands on the owner applies nothing.
            if (buffOnTarget && targetHit == owner)
            {
                return; // Try to not affect the owner
            }
            if (!targetFinal)
            {
                return;
            }
            Buff b = new GenericModifierBuff(buffMods);
            b.particles = buffParticles;
            b.duration = buffDuration;
            // The buff's particles attach at the recipient's origin point.
            b.attachTransforms = new enAttach[]
            {
                enAttach.origin
            };
            targetFinal.buffManager.AddBuff(b);
            Effect.Create(particleEffect, targetFinal.pos, 0, true);
        }

        public override string description
        {
            get
            {
                return string.Format("{0}% chance on hit to {1} for {2} seconds, ", effectChanceText,
                    effectDescription, buffDuration);
            }
        }
    }
}
