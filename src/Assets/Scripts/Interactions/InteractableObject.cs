/*
 * Base component for world objects the player can interact with. By default Interact does nothing,
 * interaction is always allowed, and the prompt is the hotkey prefix plus interactionText.
 * Subclasses override these members.
 */
using UnityEngine;
namespace NsMap
{
    public class InteractableObject : MonoBehaviour, IInteractable
    {
        public string interactionText;
        #region Functions
        protected virtual void Awake()
        {

        }

        #region Helpers
        public Vector3 pos
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        #endregion
        #region Interaction
        public virtual void Interact(Entity interactor)
        {
        }
        public virtual bool CanBeInteractedWith => true;

        public GameObject go => gameObject;

        public virtual string interactText => $"{pressInteractHotkeyText}{interactionText}";

        /// <summary>
        /// The prefix is fixed, and subclasses put it in front of their own prompt text.
        /// </summary>
        protected string pressInteractHotkeyText => "Press F: ";
        #endregion

        #endregion
    }
}
