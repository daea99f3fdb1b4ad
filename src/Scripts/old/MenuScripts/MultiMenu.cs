/*
 * Switches among child menu GameObjects so that at most one entry of menues is active; each
 * otherStuff object is active exactly when some menu is. Start opens firstMenuIndex and enables
 * the Canvas. The int overload maps any out-of-range index, including -1, to hiding everything,
 * and the GameObject overload does the switching.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace NsGUI
{
    public class MultiMenu : MonoBehaviour
    {
        public int firstMenuIndex;
        public GameObject[] menues;
        public GameObject[] otherStuff;

        public bool toggledOn;


        void Start()
        {
            ActivateMenu(firstMenuIndex);
            var canvas = GetComponent<Canvas>();
            if (canvas)
            {
                canvas.enabled = true;
            }
        }

        public void ActivateMenu(int index)
        {
            if (index >= 0 && index < menues.Length)
                ActivateMenu(menues[index]);
            else
                ActivateMenu((GameObject)null);

        }

        public void ToggleMenu()
        {
            // Closes the menu when it is open; otherwise opens page 0.
            ActivateMenu(toggledOn ? -1 : 0);
        }


        public void ActivateMenu(GameObject activatedMenu)
        {
            // The implicit bool conversion of a Unity object makes toggledOn true exactly when a
            // menu was passed.
            toggledOn = activatedMenu;
            //deactivate all, then activate selected one
            foreach (var menu in menues)
            {
                menu.SetActive(false);
            }

            foreach (var other in otherStuff)
            {
                // otherStuff objects follow the same test, so they hide together with the menus.
                other.SetActive(activatedMenu);
            }

            if (!activatedMenu)
                return;


            activatedMenu.SetActive(true);
            // The first Selectable in hierarchy order becomes the EventSystem's selected object.
            var selectables = activatedMenu.GetComponentsInChildren<Selectable>();
            if (selectables.Length > 0)
            {
                var first = selectables.First().gameObject;
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(first);
            }
        }
    }
}
