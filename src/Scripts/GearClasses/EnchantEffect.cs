using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    /// <summary>
    /// Values above -1 replace the effect's defaults, so a setup left at 0 means zero power or zero
    /// chance.
    /// </summary>
    [Serializable]
    public class EnchantEffectSetup
    {
        public EnchantEffect effect;
        public float power;
        public float chance;
    }

    /// <summary>
    ///     Base class for enchant effects.
    /// </summary>
    public abstract class EnchantEffect : MonoBehaviour
    {
        public GameObject particleEffect;
        public SoundPrefab soundEffect;
        /// <summary>
        /// Defaults used when Init receives -1: power 8 and a 30% chance.
        /// </summary>
        protected float power = 8;
        protected float effectChance = .3f;

        [HideInInspector]
        // The gear that the enchant is placed on
        public Gear owningGear;

        /// <summary>
        ///     Shorthand for getting the owner of the gear that holds the effect itself.
        /// </summary>
        public Entity owner
        {
            get
            {
                if (owningGear)
                {
                    return owningGear.owner;
                }
                return null;
            }
        }

        /// <summary>
        ///     Initialize the enchantment effect with some default values as well as based on the number of enchants.
        /// </summary>
        /// <param name="ge">The gear it's being placed on straight off.</param>
        /// <param name="newPower">New power of the effect, -1 for default presumed power.</param>
        /// <param name="newEffectChance">New chance of the effect, -1 for default presumed chance.</param>
        public virtual void Init(Gear ge, float newPower = -1, float newEffectChance = -1)
        {
            owningGear = ge;
            // Any value above -1 overrides, so only -1 or below keeps the default.
            if (newPower > -1)
            {
                power = newPower;
            }
            if (newEffectChance > -1)
            {
                effectChance = newEffectChance;
            }
            // Slower skills raise the chance. Example: cooldown 2 and cast time 1 give 0.3 × (1 +
            // 0.4 + 0.15) = 0.465. Cast time up to 0.5 adds nothing. The scaling multiplies the
            // current chance, so each call compounds.
            if (ge.skill)
            {
                effectChance *= 1 + 0.2f * ge.skill.baseCoolDown +
                                0.3f * Mathf.Max((ge.skill.baseCastTime - 0.5f), 0);
            }
        }

        /// <summary>
        ///     On the very first hit of an attack, this is called upon to see if the effect should go off.
        /// </summary>
        public virtual void OnFirstHit(DamageableObject targetHit)
        {
            // A chance of 1 or more always fires.
            if (Random.value > effectChance)
            {
                return;
            }
            DoEffect(targetHit);
            // The sound plays at the owner after the effect, so owner must be set by then.
            SoundManager.PlayASound(soundEffect, owner.pos);
        }

        /// <summary>
        ///     Does the actual effect.
        /// </summary>
        protected virtual void DoEffect(DamageableObject targetHit)
        {
        }

        public virtual string description
        {
            get { return string.Format("{0}% chance on hit to do.. Nothing at all (with power {1})", effectChanceText, power); }
        }
        /// <summary>
        ///     Clamp the effect chance to not go above 100% (otherwise it could be sure to happen!)
        /// </summary>
        protected string effectChanceText
        {
            // Truncates rather than rounds: 0.465 shows "46".
            get { return Mathf.Min(100, (int)(effectChance * 100)).ToString(); }
        }
    }
}
