/*
 * Readable object that starts a dialog with its DialogPrefab text when interacted with outside
 * combat.
 */
using UnityEngine;
using NsGear;
using NsGUI;
namespace NsMap
{
    [System.Serializable]
    public class Book : InteractableObject
    {
        public DialogPrefab dialog;
        #region Functions
        #region Interaction
        public override void Interact(Entity interactor)
        {
            // The dialog must be assigned in the inspector, because its text is read directly.
            DialogC.inst.StartDialog(dialog.dialogText);
        }
        public override bool CanBeInteractedWith
        {
            get
            {
                return !GameC.inCombat;
            }
        }
        public override string interactText
        {
            get
            {
                return pressInteractHotkeyText + interactionText;
            }
        }
        #endregion
        #endregion
    }
}
