/*
 * Draws an immediate-mode character screen and registers itself with GUIControl in Awake; it is
 * drawn only while drawEnabled holds, which requires toggledOn, a battle scene and no open dialog.
 * Each Draw lays out a fixed 800x600 box around the screen centre, an exit button and a two-entry
 * selector that switches between an inventory page and a modifier listing. The inventory page
 * draws six equipped slots and a grid of carried items through DrawItem, which builds tooltip text
 * and turns left and right clicks into use and drop. A counter that Draw lowers and DrawItem
 * raises spaces those item actions apart.
 */
using UnityEngine;
using NsGear;
using System.Linq;

public class CharacterMenu : MonoBehaviour, IDrawable
{
    int buttonHeight = 40; //height of each button
    int selectBoxWidth = 120; //width of the selection boxes

    /// <summary>
    /// Index chosen in the selection grid: 0 shows the inventory page, 1 the stats page; the grid's
    /// return value is written back here on every Draw.
    /// </summary>
    int selectIndex; //type selection

    /// <summary>
    /// The Player on the same GameObject, fetched in Awake; both pages read its gear and buff
    /// managers, so the component must sit beside a Player.
    /// </summary>
    Player owner;

    public bool toggledOn;

    public GUIStyle inventoryStyle;
    public GUIStyle inventoryStackIndexStyle;

    /// <summary>
    /// Counts down once per Draw call; an item may be used or dropped only at zero or below, and
    /// each action sets it to 5, so at least five Draw calls separate two actions.
    /// </summary>
    int framesSinceLastItemUse;

    public static CharacterMenu Instance
    {
        get; private set;
    }

    public CharacterMenu()
    {
        selectIndex = 0;
        framesSinceLastItemUse = 0;
    }

    void Awake()
    {
        owner = GetComponent<Player>();
        // Registration is what makes GUIControl call Draw; drawEnabled then decides on each call
        // whether the menu actually shows.
        GUIControl.Add(this);
    }

    public void Toggle()
    {
        toggledOn = !toggledOn;
    }

    #region IDrawable implementation

    public void Draw()
    {
        // Lowered before anything else so the item-action cooldown advances even on Draw calls
        // where no item is clicked.
        framesSinceLastItemUse--;
        int width = 800;
        int height = 600;
        // The box is a fixed 800x600 regardless of screen size; its position becomes the origin of
        // the GUILayout area opened next.
        Rect lowerScreen = EGUI.CenteredRect(EGUI.screenRect.center, width, height);
        GUILayout.BeginArea(lowerScreen);

        // Inside BeginArea, coordinates are relative to the area, so the background box starts at
        // 0,0 and fills the whole area.
        GUI.Box(new Rect(0, 0, lowerScreen.width, lowerScreen.height), string.Empty);

        // These sizes override the field defaults on every Draw, so the initial values of 40 and
        // 150 never reach the layout.
        buttonHeight = 50;
        selectBoxWidth = 150;


        // The exit button sits in the bottom-left corner: y = 600 - 50 = 550 and width = 800 * 0.2
        // = 160. Pressing the Cancel input closes the screen as well.
        if (GUI.Button(new Rect(0, lowerScreen.height - buttonHeight, lowerScreen.width * 0.2f, buttonHeight), "Exit (X)") || Input.GetButtonDown("Cancel"))
        {
            //closes the character screen
            toggledOn = false;
        }


        //draw shit
        lowerScreen = new Rect(0, 0, width, height);

        //the main character menu
        string[] selectOptions = { "Inventory", "Character Stats" };
        // A single-column grid with two entries is 150 wide and 2 * 50 = 100 tall. It returns the
        // entry that was clicked, or the current index if nothing was clicked.
        selectIndex = GUI.SelectionGrid(new Rect(0, 0, selectBoxWidth, selectOptions.Length * buttonHeight), selectIndex, selectOptions, 1);
        switch (selectIndex)
        {
            case 0:
                DrawInventory(lowerScreen);
                break;
            case 1:
                DrawCharacterStats(lowerScreen);
                break;
        }


        // Closes the area opened by BeginArea above; the two calls must stay paired.
        GUILayout.EndArea();

    }

    /// <summary>
    /// All positions are hard-coded pixel offsets within the 800x600 area passed in from Draw.
    /// </summary>
    void DrawInventory(Rect area)
    {
        EGUI.DrawOutlinedText(new Rect(selectBoxWidth * 1.2f, 20, area.width - selectBoxWidth * 1.2f, 60), "<size=40>Inventory</size>", "label", Color.black, 2);
        EGUI.DrawOutlinedText(new Rect(area.width * 0.3f, area.height - buttonHeight * 1.4f, area.width * 0.4f, buttonHeight), "Use/equip - left click\nDrop - right click", "label", Color.black, 1);

        var gearManager = owner.gearManager;
        // The array order fixes the left-to-right order of the equipment icons; an unequipped slot
        // holds null and is drawn as an empty box.
        var equippedItems = new Gear[]{
            gearManager.equippedWeapon,
            gearManager.equippedArmor,
            gearManager.equippedTrinket,
            gearManager.equippedShrine,
            gearManager.equippedBoots,
            gearManager.equippedHelmet};

        GUI.Label(new Rect(150, area.yMin + 75, 200, 40), "<size=24>Equipment</size>");

        for (int i = 0; i < equippedItems.Length; i++)
        {
            // 64-pixel icons placed 66 pixels apart: slot i starts at x = 170 + 66i, so the sixth
            // slot starts at 500.
            var iconRect = new Rect(170 + i * 66, area.yMin + 105, 64, 64);
            var item = equippedItems[i];
            // Passing false shows the equipped item and its tooltip but ignores clicks, so
            // equipped gear cannot be used or dropped from this row.
            DrawItem(iconRect, item, false);
        }

        // Nulls are removed so the remaining items pack into consecutive slots without gaps.
        var items = gearManager.inventoryItems.Where(i => i != null).ToArray();

        const int itemSlotSize = 80;
        var rows = 4;

        // With an 800-wide area: (800 - 40) / 86 = 8.8, truncated to 8 items per row.
        var itemsPerRow = (int)((area.width - 40) / (itemSlotSize + 6));

        // The grid always has 4 rows of itemsPerRow slots, which is 32 with the numbers above;
        // items past that count are not drawn, and slots past the item count draw empty.
        for (int i = 0; i < rows; i++)
            for (int j = 0; j < itemsPerRow; j++)
            {
                NsGear.Item item = null;
                int itemIndex = i * itemsPerRow + j;
                if (items.Length > itemIndex)
                {
                    item = items[i * itemsPerRow + j];
                }
                // Slot j starts at x = 36 + 80j, and row i at y = 191 + 80i; for example, j = 7
                // gives x = 596.
                var iconRect = new Rect(30 + j * itemSlotSize + 6, 185 + i * itemSlotSize + 6, itemSlotSize, itemSlotSize);
                DrawItem(iconRect, item);
            }
    }

    void DrawCharacterStats(Rect area)
    {
        EGUI.DrawOutlinedText(new Rect(selectBoxWidth * 1.2f, 20, area.width - selectBoxWidth * 1.2f, 60), "<size=40>Character</size>", "label", Color.black, 2);

        // Joins the buff manager's modifier lines with newlines and wraps the result in size-22
        // rich text under a heading.
        string statString = "<size=22>Modifiers:\n" + owner.buffManager.GetModifierDescription("\n", true) + "</size>";
        Rect rect = new Rect(50, 100, area.width - 50, area.height - 100);
        GUI.Label(rect, statString);
    }

    /// <summary>
    /// Draws one slot. Its tooltip text holds the name, description, abilities and stack count, and
    /// when clickable is true it handles use and drop clicks, subject to the shared cooldown.
    /// </summary>
    void DrawItem(Rect area, NsGear.Item item, bool clickable = true)
    {
        // A missing item draws only the empty styled box and skips tooltips and clicks.
        if (!item)
        {
            GUI.Box(area, string.Empty, inventoryStyle);
            return;
        }


        string itemDescription = item.description;

        // Only Gear adds ability text: the skill's full description, and for a Weapon just the
        // secondary skill's name.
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
        }

        // The combined text becomes the GUIContent tooltip, with the item name in bold as its
        // first line.
        string text = string.Format("<b>{0}</b>\n{1}", item.fullName, itemDescription);
        string indexText = string.Empty;
        var consumableItem = item as ConsumableItem;
        if (consumableItem)
        {
            text += string.Format("\nStacks: {0}/{1}", consumableItem.stacks, consumableItem.stackMax);
            // indexText holds only the stack count; it is drawn as a second box over the icon
            // using the stack-index style.
            indexText += consumableItem.stacks;
        }
        GUI.Box(area, new GUIContent(item.icon, text), inventoryStyle);

        if (consumableItem)
        {
            GUI.Box(area, indexText, inventoryStackIndexStyle);
        }


        // Event.current.mousePosition is in the same area-relative GUI coordinates as the slot
        // rect. A left click is tested first, so a press of both buttons uses the item rather than
        // dropping it.
        if (clickable && area.Contains(Event.current.mousePosition))
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && framesSinceLastItemUse <= 0)
            {
                item.Use();
                framesSinceLastItemUse = 5;
            }
            else if (Input.GetKeyDown(KeyCode.Mouse1) && framesSinceLastItemUse <= 0)
            {
                item.Drop();
                framesSinceLastItemUse = 5;
            }
        }
    }

    /// <summary>
    /// Computed on every read; assignments are ignored, so visibility is controlled only through
    /// toggledOn and the scene and dialog state.
    /// </summary>
    public bool drawEnabled
    {
        get
        {
            return toggledOn && GameC.isBattleScene && !DialogC.inst.dialogOn;
        }
        set
        {
            //don't set!
        }
    }

    #endregion
}
