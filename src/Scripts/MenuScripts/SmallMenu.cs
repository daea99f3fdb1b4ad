/*
 * Shows and hides a MultiMenu on the same GameObject on behalf of a MainMenu subclass.
 * ToggleOn(true) opens page 0, ToggleOn(false) hides every page, and toggledOn reads the
 * MultiMenu's own flag. inst lazily finds and caches the first SmallMenu in the scene.
 */
using UnityEngine;

namespace NsGUI
{
    public class SmallMenu : MainMenu
    {
        private static SmallMenu Instance;

        public static SmallMenu inst
        {
            get
            {
                if (!Instance)
                    Instance = FindObjectOfType<SmallMenu>();
                return Instance;
            }
        }

        public bool toggledOn
        {
            get
            {
                return GetComponent<MultiMenu>().toggledOn;
            }
        }

        public void ToggleOn(bool yes)
        {
            try
            {
                // Any exception from this call, such as one caused by a missing MultiMenu, is
                // caught and only logged.
                GetComponent<MultiMenu>().ActivateMenu(yes ? 0 : -1);
            }
            catch
            {
                Debug.Log("SmallMenu not found");
            }
        }

        public void ShowGuide()
        {
            // Only hides the menu.
            ToggleOn(false);
        }
    }
}
