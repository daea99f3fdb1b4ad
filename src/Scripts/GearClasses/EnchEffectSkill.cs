/*
 * Enchant effect that forwards each trigger to a Skill component on the same object. Init binds
 * that skill to the gear and the effect power, and DoEffect runs the skill's passive effect at the
 * hit target's position.
 */
using System;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    public class EnchEffectSkill : EnchantEffect
    {
        private Skill skill;
        public string skillDescription = null;

        public override void Init(Gear ge, float newPower, float newEffectChance)
        {
            base.Init(ge, newPower, newEffectChance);
            // Init must run before DoEffect. Without a Skill component, Init only logs and
            // DoEffect then returns without doing anything.
            skill = GetComponent<Skill>();
            if (skill)
            {
                skill.gear = ge;
                skill.power = newPower;
            }
            else
            {
                Debug.Log(name + " - enchant effect skill missing!");
            }
        }

        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            if (!skill)
            {
                return;
            }
            skill.PassiveSkillEffect(targetHit, targetHit.pos);
            Effect.Create(particleEffect, targetHit.pos, 0, true);
        }

        public override string description
        {
            get
            {
                // A null skillDescription is formatted as an empty string.
                return string.Format("{0}% chance on hit to {1}. ", effectChanceText, skillDescription);
            }
        }
    }
}
