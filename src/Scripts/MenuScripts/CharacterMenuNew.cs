/*
 * Fills a uGUI character screen made of InventorySlot components. Awake collects the slots under
 * inventoryParent and equipmentParent. Setup clears every slot, then fills the equipment row from
 * the owner's six equipped pieces and the inventory slots from the owner's inventory, optionally
 * filtered by the type set through SetType. Showing and hiding go through the MultiMenu on the
 * same GameObject, which toggledOn reads and writes. Filled slots keep a reference to this menu
 * and consult itemUseTimer before a right-click drop.
 */
using UnityEngine;
using System.Linq;
using NsGear;
using UnityEngine.UI;

namespace NsGUI
{
    public class CharacterMenuNew : MonoBehaviour
    {
        private static CharacterMenuNew Instance;

        [HideInInspector]
        public Timer itemUseTimer;
        /// <summary>
        /// Lazily finds the first CharacterMenuNew in the scene and caches it; returns null when
        /// none exists.
        /// </summary>
        public static CharacterMenuNew inst
        {
            get
            {
                if (!Instance)
                {
                    Instance = FindObjectOfType<CharacterMenuNew>();
                }
                return Instance;
            }
        }

        public RectTransform inventoryParent;
        public RectTransform equipmentParent;

        InventorySlot[] inventorySlots;
        InventorySlot[] equipmentSlots;
        public Scrollbar inventoryScrollbar;


        GearManager ownerGearM;

        Player owner;

        void Awake()
        {
            // Created once here; every InventorySlot checks this shared timer before letting a
            // right click drop an item.
            itemUseTimer = new Timer(0.05f, Timer.enTimerType.repeating, true, true, false);

            // Collected once, in hierarchy order, and that order is the order items fill them. By
            // default GetComponentsInChildren skips inactive objects, so slots that are inactive
            // at Awake are never filled.
            inventorySlots = inventoryParent.GetComponentsInChildren<InventorySlot>();
            equipmentSlots = equipmentParent.GetComponentsInChildren<InventorySlot>();
        }


        public bool toggledOn
        {
            get
            {
                // Reads the MultiMenu on every access; writing the property calls Activate instead
                // of storing a value.
                return GetComponent<MultiMenu>().toggledOn;
            }
            set
            {
                Activate(value);
            }
        }

        public void Activate(bool yes)
        {
            if (yes)
            {
                // Opening always shows MultiMenu page 0 and resets the inventory scrollbar to 0.
                GetComponent<MultiMenu>().ActivateMenu(0);
                inventoryScrollbar.value = 0;
                if (Player.inst && Player.inst.playerCamera)
                {
                    // The player camera is enabled only while the menu is open and disabled again
                    // on close.
                    Camera.SetupCurrent(Player.inst.playerCamera);
                    Player.inst.playerCamera.enabled = true;
                }
            }
            else
            {
                GetComponent<MultiMenu>().ActivateMenu(-1);
                if (Player.inst && Player.inst.playerCamera)
                {
                    Player.inst.playerCamera.enabled = false;
                }
            }
        }

        /// <summary>
        /// Current filter for Setup; it starts at 0, which shows every inventory item.
        /// </summary>
        int type;

        /// <summary>
        /// Sets what kind of inventory will be shown.
        /// </summary>
        /// <param name="newType">
        /// 0: Everything.
        /// 1: Only weapons.
        /// 2: Only armor.
        /// 3: Only trinkets.
        /// 4: Only boots.
        /// 5: Only helmets and items without a gear slot.
        /// </param>
        public void SetType(int newType)
        {
            // Setup reruns only when an earlier Setup call has stored an owner; the scrollbar
            // resets either way.
            this.type = newType;
            if (owner)
                Setup(owner);
            inventoryScrollbar.value = 0f;
        }

        /// <summary>
        /// Clears all slots first, so a call with no owner leaves the screen empty. A null argument
        /// reuses the stored owner, which lets slots refresh the menu by calling Setup().
        /// </summary>
        public void Setup(Player pl = null)
        {
            foreach (var slot in equipmentSlots)
                slot.Clear();

            foreach (var slot in inventorySlots)
                slot.Clear();

            if (pl)
                owner = pl;
            if (!owner)
                return;


            // Every transform under the player, including the root, is moved to the "Player"
            // layer.
            foreach (var go in owner.GetComponentsInChildren<Transform>())
                go.gameObject.layer = LayerMask.NameToLayer("Player");

            ownerGearM = owner.gearManager;
            var equippedItems = new Gear[]{
                ownerGearM.equippedWeapon,
                ownerGearM.equippedArmor,
                ownerGearM.equippedTrinket,
                ownerGearM.equippedShrine,
                ownerGearM.equippedBoots,
                ownerGearM.equippedHelmet};

            // Min guards against having fewer than six equipment slots; a null equipped piece
            // leaves its slot cleared.
            for (int i = 0; i < Mathf.Min(6, equipmentSlots.Length); i++)
            {
                if (equippedItems[i])
                    equipmentSlots[i].SetupItem(equippedItems[i], this);
            }




            // Only types 1 to 5 add slots here. Any other nonzero type leaves the list empty, so
            // the filter below matches nothing and the inventory shows empty.
            var slotsToShow = new System.Collections.Generic.List<enGearSlot>();
            switch (type)
            {
                case 1:
                    slotsToShow.Add(enGearSlot.weapon);
                    break;
                case 2:
                    slotsToShow.Add(enGearSlot.armor);
                    break;
                case 3:
                    slotsToShow.Add(enGearSlot.trinket);
                    break;
                case 4:
                    slotsToShow.Add(enGearSlot.boots);
                    break;
                case 5:
                    slotsToShow.Add(enGearSlot.none);
                    slotsToShow.Add(enGearSlot.head);
                    break;
            }


            // Unfiltered, the array keeps null entries: each null leaves its slot empty but still
            // takes up a position. Filtering removes nulls because of the i && test.
            var items = ownerGearM.inventoryItems.ToArray();
            if (type != 0)
            {
                items = items.Where(i => i && slotsToShow.Contains(i.gearSlot)).ToArray();
            }

            // Items beyond the number of inventory slots are not shown.
            for (int i = 0; i < Mathf.Min(items.Length, inventorySlots.Length); i++)
            {
                if (items[i])
                    inventorySlots[i].SetupItem(items[i], this);
            }
        }

    }
}
