/*
 * Interactable pickup that equips a new copy of its ShrineGear prefab on the interactor and shows
 * a screen message and a particle effect. It refuses when the interactor already has an equipped
 * shrine gear with the same item name.
 */
using NsGear;
using NsGUI;
using UnityEngine;
namespace NsMap
{
    public class GreaterBlessingObject : InteractableObject
    {
        public ShrineGear greaterBlessing;
        public GameObject particleEffect;
        #region Functions
        #region Interaction
        public override void Interact(Entity interactor)
        {
            // Duplicates are matched by itemName, so a different instance of a gear with the same
            // name counts as already owned.
            if (interactor.gearManager.equippedShrine && interactor.gearManager.equippedShrine.itemName == greaterBlessing.itemName)
            {
                FloatingText.NonDamageText("I have this blessing already", interactor.pos);
            }
            else
            {
                // The prefab's GameObject is instantiated so that the copy is equipped and the
                // prefab stays untouched.
                ShrineGear myGear = Instantiate(greaterBlessing.gameObject).GetComponent<ShrineGear>();
                interactor.gearManager.EquipGear(myGear);
                FloatingScreenText.Create($"{greaterBlessing.itemName} received! New ability gained.", EGUI.screenRect.center, 40, 2);
                Effect.Create(particleEffect, interactor.pos, 0, true);
            }
        }

        public override string interactText => $"{pressInteractHotkeyText}Gain the {greaterBlessing.itemName} as the Dragon's gift";
        /// <summary>
        /// A null greaterBlessing hides the prompt. Interaction is also blocked while the shared
        /// shrine GUI is open.
        /// </summary>
        public override bool CanBeInteractedWith => !GameC.inCombat && greaterBlessing && !ShrineGUIn.inst.toggledOn;
        #endregion
        #endregion
    }
}
