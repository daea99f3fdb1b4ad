/*
 * One cell of the uGUI character screen. SetupItem shows an item's icon, writes its tooltip text
 * and sets a small overlay text, either "E" for enchanted gear or the stack count for consumables;
 * Clear hides all of it. Use applies the item and plays the button sound. OnGUI drops the item on
 * a right click while the tooltip reports hovering and the owning menu's timer allows it, then
 * rebuilds the whole menu.
 */
using UnityEngine;
using NsGear;
using UnityEngine.UI;

namespace NsGUI
{
    public class InventorySlot : MonoBehaviour
    {
        public Item item;
        public Image icon;
        public ToolTip itemToolTip;
        public Text stackText;


        CharacterMenuNew charMenu;

        void Awake()
        {
            // The icon stays hidden until SetupItem receives a non-null item.
            icon.gameObject.SetActive(false);
        }

        public void SetupItem(Item it, CharacterMenuNew CharMenu)
        {
            // The menu reference is stored even for a null item, but OnGUI tests item before
            // touching charMenu, so an empty slot never reads it.
            charMenu = CharMenu;
            item = it;
            // A null item returns before any visual change, so callers clear the slot first, as
            // CharacterMenuNew.Setup does.
            if (!item)
            {
                return;
            }
            icon.gameObject.SetActive(true);
            // Without an icon the Image keeps its previous enabled state, which is off after
            // Clear.
            if (item.icon != null)
            {
                icon.enabled = true;
                icon.sprite = item.iconAsSprite;
            }

            string itemDescription = item.fullName + "\n" + item.description;

            var gear = item as Gear;
            if (gear)
            {
                if (gear.skill)
                {
                    itemDescription += "\n\nAbility:\n" + gear.skill.GetDescription();
                }
                var weapon = gear as Weapon;
                if (weapon && weapon.secondarySkill)
                {
                    itemDescription += "\n\nSecond ability:\n" + weapon.secondarySkill.skillName;
                }

                // For gear the overlay is always the letter "E", visible only when the piece is
                // enchanted.
                stackText.enabled = gear.isEnchanted;
                stackText.text = "E";
            }
            else
            {

                // Non-gear items get a bold name line; this replaces the plain text built above.
                itemDescription = string.Format("<b>{0}</b>\n{1}", item.fullName, item.description);
                var consumableItem = item as ConsumableItem;
                stackText.enabled = consumableItem != null;
                if (consumableItem)
                {
                    itemDescription += string.Format("\nStacks: {0}/{1}", consumableItem.stacks, consumableItem.stackMax);
                    stackText.text = consumableItem.stacks.ToString();
                }
            }

            itemToolTip.tooltip = itemDescription;
        }

        public void Clear()
        {
            item = null;
            icon.enabled = false;
            icon.gameObject.SetActive(false);
            stackText.enabled = false;
            itemToolTip.tooltip = string.Empty;
        }

        public void Use()
        {
            if (item)
            {
                item.Use();
                SoundManager.PlaySound(DefaultStuff.inst.sounds.buttonPress);
            }
        }

        void OnGUI()
        {
            // The && order means the timer is consulted only when the cursor is over a filled slot
            // and the right mouse button was just pressed.
            if (itemToolTip.hovering && item && Input.GetKeyDown(KeyCode.Mouse1) && charMenu.itemUseTimer.Check)
            {
                item.Drop();
                // Setup() with no argument reuses the stored owner, and its clearing pass empties
                // this slot along with the others.
                CharacterMenuNew.inst.Setup();
                SoundManager.PlaySound(DefaultStuff.inst.sounds.buttonPress);
            }
        }
    }
}
