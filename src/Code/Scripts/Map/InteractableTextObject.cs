/*
 * Inspectable object that shows its text as floating text when interacted with. A coroutine then
 * blocks further interaction for interactInterval seconds. The floating text receives 1.5 times
 * that interval.
 */
using System.Collections;
using UnityEngine;
namespace NsMap
{
    public class InteractableTextObject : InteractableObject
    {
        public string text;
        public int fontSize = 24;
        public string objectName;
        public float interactInterval = 1f;

        private bool ready = true;
        public override void Interact(Entity interactor)
        {
            if (ready)
            {
                FloatingText.NonDamageText(text, transform.position, fontSize, interactInterval * 1.5f);
                StartCoroutine(waitForTime(interactInterval));
            }
        }
        public override bool CanBeInteractedWith => ready;
        IEnumerator waitForTime(float time)
        {
            // Reset to true only after the wait, so interactions during the wait are ignored.
            ready = false;
            yield return new WaitForSeconds(time);
            ready = true;
        }
        public override string interactText => $"{pressInteractHotkeyText}Look at {objectName}";
    }
}
