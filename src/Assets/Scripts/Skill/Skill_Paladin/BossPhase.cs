/*
 * Runs a boss phase from the owner's health fraction. `Update` activates the phase once, when
 * health drops to `beginsOnHealth`, and deactivates it when health falls below `endsOnHealth`.
 * Activation shows a floating phrase, equips the listed gear, and adds every `Skill` component on
 * this GameObject to the owner's skill manager with a short starting cooldown. Deactivation
 * unequips those gear slots and removes the skills. If no owner is set, an `Entity` on the parent
 * transform is used.
 */
using NsGear;
using UnityEngine;

namespace NsSkill
{
    public class BossPhase : MonoBehaviour
    {
        public float endsOnHealth;
        public float beginsOnHealth = 0.5f;
        public float globalCooldownOnAbilities = 1f;
        public string phraseOnActivate = "Phase activated";

        public Entity owner;

        bool phaseIsActive;
        /// <summary>
        /// Set on the first activation so the phase cannot begin again after it ends.
        /// </summary>
        bool used;

        public Gear[] gearsToEquip;

        void Awake()
        {
            // The owner is resolved before the loop below, because each gear is given this owner.
            if (!owner && this.transform.parent && this.transform.parent.GetComponent<Entity>())
            {
                owner = this.transform.parent.GetComponent<Entity>();
            }

            foreach (var gear in gearsToEquip)
            {
                gear.owner = owner;
            }
        }

        void Update()
        {
            if (!phaseIsActive && !used && owner.health.AmountPercentage <= beginsOnHealth)
            {
                Activate(true);
                used = true;
            }

            // With the default `endsOnHealth` of 0, the phase ends only if the health fraction
            // goes below zero.
            if (phaseIsActive && owner.health.AmountPercentage < endsOnHealth)
            {
                Activate(false);
            }
        }

        void Activate(bool yes = true)
        {
            phaseIsActive = yes;

            if (yes && phraseOnActivate != string.Empty)
            {
                FloatingText.NonDamageText(phraseOnActivate, owner.pos, 30, 1f, true, true, 2f, true, null);
            }

            foreach (var gear in gearsToEquip)
            {
                if (yes)
                {
                    owner.gearManager.EquipGear(gear);
                }
                else
                {
                    // Deactivation clears the whole slot each gear was equipped in.
                    owner.gearManager.UnEquipGear(gear.gearSlot);
                }
            }

            foreach (var skill in GetComponents<Skill>())
            {
                if (yes)
                {
                    // The cooldown is set before the skill is added, so phase skills cannot fire
                    // the moment the phase starts.
                    skill.TriggerCoolDown(globalCooldownOnAbilities, false);
                    owner.skillManager.AddSkill(skill);
                }
                else
                {
                    owner.skillManager.RemoveSkill(skill);
                }
            }
        }
    }
}
