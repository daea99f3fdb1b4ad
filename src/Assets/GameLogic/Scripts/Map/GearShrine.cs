/*
 * Opens a shrine gear GUI for whoever interacts, but only outside combat and pause. Any GUI this
 * shrine opened before is closed first, so each shrine has at most one open at a time. Start
 * removes null entries from shrineGears once.
 */
using UnityEngine;
using System.Linq;
using NsGear;
using NsGUI;

namespace NsMap
{
    public class GearShrine : InteractableObject
    {
        public string talkText = "Chant";
        public ShrineGear[] shrineGears;
        private GearShrineGUI shrineGui;
        #region Functions
        void Start()
        {
            // Filtering happens only at Start, so entries that become null later are not removed.
            shrineGears = shrineGears.Where(b => b != null).ToArray();
        }
        #region Interaction
        public override void Interact(Entity interactor)
        {
            if (shrineGui != null)
                shrineGui.Close();
            shrineGui = new GearShrineGUI(this, interactor);
            shrineGui.Init();
        }
        public override bool CanBeInteractedWith
        {
            get
            {
                return !GameC.inCombat && !GameC.paused;
            }
        }
        public override string interactText
        {
            get
            {
                return pressInteractHotkeyText + talkText;
            }
        }
        #endregion
        #endregion
    }
}
