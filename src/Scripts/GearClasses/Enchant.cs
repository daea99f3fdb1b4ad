/*
 * Describes one gear enchantment: which slots it fits, its stat modifiers, its name affixes and
 * the effect prefabs it spawns. Init must be called with the gear before FirstHit or description,
 * because both walk enchantEffects. Init fills enchantEffects by cloning each configured effect as
 * a child and passing it that entry's power and chance. FirstHit passes an attack's first hit to
 * every effect, and each effect rolls its own chance. UseAllowed filters candidates by the gear's
 * skill and slot, and description builds a colored summary line.
 */
using System;
using System.Collections.Generic;
using NsSkill;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NsGear
{
    /// <summary>
    ///     An enchantment that can be applied to gear.
    /// </summary>
    public class Enchant : MonoBehaviour, IHasID
    {
        public int enchantID;
        /// <summary>
        /// Power cost of the enchant. EnchantSet only offers enchants whose cost fits within the
        /// remaining power budget.
        /// </summary>
        public int enchantPower = 1;
        public EnchantSlots allowedSlots;
        /// <summary>
        /// When set, UseAllowed rejects gear with no skill or with one of the listed support skill
        /// types.
        /// </summary>
        public bool offensiveOnly;
        public GameObject enchantParticles;
        /// <summary>
        /// Runtime particle instance, created only for weapons and parented to the gear's
        /// effectAttach.
        /// </summary>
        private GameObject createdEnchantParticles;

        public EnchantModifiers modifiers;

        /// <summary>
        /// Each entry pairs an effect prefab with the power and chance passed to its clone in Init.
        /// </summary>
        [SerializeField] // The reference to the actual prefabs are stored in an array here.
        private EnchantEffectSetup[] enchantEffectPrefabs;


        [HideInInspector] // The actual created instances of the prefabs stored in the array above
        public EnchantEffect[] enchantEffects;


        public string prefix = "Sharpened ";
        public string suffix = " of slaying";

        [HideInInspector] // The gear that this enchant gets applied to.
        public Gear owningGear;

        /// <summary>
        /// Maps the IHasID identifier onto enchantID.
        /// </summary>
        public int ID
        {
            get { return enchantID; }
            set { enchantID = value; }
        }

        /// <summary>
        ///     Initialization of the enchant, will instantiate all effect prefabs and feed parameters to them.
        /// </summary>
        /// <param name="ge">The gear this enchant belongs to</param>
        public void Init(Gear ge)
        {
            owningGear = ge;
            // Enchant particles spawn only on weapons. They sit at the local origin of the gear's
            // effectAttach, so they follow the weapon.
            if (enchantParticles && ge.gearSlot == enGearSlot.weapon)
            {
                createdEnchantParticles = Instantiate(enchantParticles);
                createdEnchantParticles.transform.parent = ge.effectAttach;
                createdEnchantParticles.transform.localPosition = Vector3.zero;
            }
            if (enchantEffectPrefabs.Length > 0)
            {
                var eeList = new List<EnchantEffect>();
                foreach (var eep in enchantEffectPrefabs)
                {
                    var ee = Instantiate(eep.effect);

                    // Effect clones are parented to the enchant, so they live and move with it.
                    ee.transform.parent = transform;
                    ee.transform.localPosition = Vector3.zero;
                    // EnchantEffect.Init overrides its default power and chance only when these
                    // values are above -1. It then scales the chance up by the gear skill's
                    // cooldown and cast time.
                    ee.Init(ge, eep.power, eep.chance);
                    eeList.Add(ee);
                }

                enchantEffects = eeList.ToArray();
            }
        }

        /// <summary>
        ///     An attack has its first hit, let the effects know about it.
        /// </summary>
        /// <param name="targetHit">The entity the gear wielder hit</param>
        public void FirstHit(DamageableObject targetHit)
        {
            // Each effect rolls its chance on its own, so several effects can fire on the same
            // hit.
            foreach (var ee in enchantEffects)
            {
                ee.OnFirstHit(targetHit);
            }
        }

        /// <summary>
        ///     Check to see if it's possible to use this enchant on a specficic gear type.
        /// </summary>
        public bool UseAllowed(Gear g)
        {
            // For a live gear, (bool)g is true, so this block runs only when offensiveOnly is set.
            // It rejects gear with no skill, or gear whose skill is one of the listed self or
            // support types.
            if ((bool)g == offensiveOnly)
            {
                var sk = g.skill;
                if (!sk)
                {
                    return false;
                }
                if (sk is Heal || sk is AbsorbShield || sk is ShadowStep || sk is SelfBuff || sk is SpawnEnemy)
                {
                    return false;
                }
            }
            switch (g.gearSlot)
            {
                case enGearSlot.weapon:
                    return allowedSlots.weapon;
                case enGearSlot.armor:
                    return allowedSlots.armor;
                case enGearSlot.trinket:
                    return allowedSlots.trinket;
                case enGearSlot.boots:
                    return allowedSlots.boots;
                case enGearSlot.shield:
                    // Shields have no flag of their own and accept any enchant that is allowed on
                    // trinkets or on armor. Slots not listed, such as head, fall to default and
                    // are refused.
                    return (allowedSlots.trinket || allowedSlots.armor);
                default:
                    return false;
            }
        }

        /// <summary>
        ///     Short string description for the enchant.
        /// </summary>
        public string description
        {
            get
            {
                var desc = prefix + suffix + ": ";

                // Each modifier is compared with 1, and only differences are listed. For example,
                // power 1.25 gives 0.25, shown as "Power +25%".
                var modifier = modifiers.power - 1;
                // Tracks whether anything has been written yet, so a ", " separator goes only
                // between entries.
                var addedSomething = false;
                if (modifier != 0)
                {
                    desc += "Power " + ModifierText(modifier);
                    addedSomething = true;
                }

                modifier = modifiers.castSpeed - 1;
                if (modifier != 0)
                {
                    if (addedSomething)
                    {
                        desc += ", ";
                    }
                    addedSomething = true;
                    desc += "Cast speed " + ModifierText(modifier);
                }

                modifier = modifiers.cooldownRate - 1;
                if (modifier != 0)
                {
                    if (addedSomething)
                    {
                        desc += ", ";
                    }
                    addedSomething = true;
                    desc += "Cooldown rate " + ModifierText(modifier);
                }

                modifier = modifiers.manaCost - 1;
                if (modifier != 0)
                {
                    if (addedSomething)
                    {
                        desc += ", ";
                    }
                    addedSomething = true;
                    desc += "Mana cost " + ModifierText(modifier);
                }

                // Effect descriptions follow any modifiers and are joined by the same comma
                // separator.
                foreach (var ee in enchantEffects)
                {
                    if (addedSomething)
                    {
                        desc += ", ";
                    }
                    addedSomething = true;
                    desc += ee.description;
                }

                // The whole line is wrapped in a rich-text color tag for UI display.
                return "<color=#8080c0>" + desc + "</color>";
            }
        }

        private string ModifierText(float mod)
        {
            // Sign picks the symbol and the magnitude is truncated to a whole percent: -0.155
            // gives "-15%" and 0.004 gives "+0%".
            return string.Format("{0}{1}%", Mathf.Sign(mod) > 0 ? "+" : "-", (int)(Mathf.Abs(mod) * 100));
        }

        /// <summary>
        /// Per-stat multipliers. Each defaults to 1, which description treats as no change and
        /// omits.
        /// </summary>
        [Serializable]
        public class EnchantModifiers
        {
            public float power = 1;
            public float castSpeed = 1;
            public float cooldownRate = 1;
            public float manaCost = 1;
        }

        /// <summary>
        /// Slot flags read by UseAllowed; shields reuse the trinket and armor flags.
        /// </summary>
        [Serializable]
        public struct EnchantSlots
        {
            public bool weapon;
            public bool armor;
            public bool trinket;
            public bool boots;
        }
    }
}
