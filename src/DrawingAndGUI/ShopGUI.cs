/*
 * Supplies vendor data to the generic ShopGUI_Base window. It takes the vendor's item list, builds
 * a name and a rich-text description for each item, reports the buyer's money in the title, and
 * checks and carries out gold purchases. Init picks the default shop background when none is set
 * and fills the list before handing over to the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using NsGear;
using NsMap;

public class ShopGUI : ShopGUI_Base<Vendor> {


    private List<Item> itemsForSale;
    private static ShopGUI Instance;

    public ShopGUI(Vendor Owner, Entity interactor) : base(Owner, interactor)
    {
    }

    public override void Init()
    {
		// Nothing is set up while the static Instance is non-null; Close clears it.
		if(Instance != null) return;
        if (backGround == null)
        {
            backGround = DefaultStuff.inst.defaultBgImages.shopBg;
        }
		itemsForSale = shopOwner.itemList;
        base.Init();
    }

    protected override void SetTexts()
    {
        List<string> names = new List<string>();
        List<string> descs = new List<string>();
        for (int i = 0; i < itemsForSale.Count; i++)
        {
            Item current = itemsForSale[i];
            string itemName = itemsForSale[i].itemName;
            string description = current.itemName;
            Gear cGear = current as Gear;
            // Gear adds its slot to the header and, after the cost line, its main skill and any
            // weapon secondary skill; an item worth 40 ends its base text with Cost: 40.
            if (cGear)
            {
                if (cGear.isEnchanted)
                    itemName = "<color=#b0b0d0>*" + itemName + "*</color>";
                description += string.Format(" (slot: {0})", current.gearSlot.ToString());
            }
            description = "<size=30>" + description + "</size>\n";
            description += current.description + "\nCost: " + current.worth;

            if (cGear)
            {
                Weapon cWeapon = cGear as Weapon;
                description += "\n\nMain skill: " + cGear.skill.skillName;
                if (cWeapon && cWeapon.secondarySkill)
                    description += "\n\nSecondary skill: " + cWeapon.secondarySkill.skillName;
            }
            // names and descs are filled in step, so index i in both arrays refers to
            // itemsForSale[i].
            names.Add(itemName);
            descs.Add(description);
        }

        itemNames = names.ToArray();
        itemDescriptions = descs.ToArray();
    }

    protected override string titleText
    {
        get { return "<size=30>._Shop_.</size>" + "  Money: " + buyer.loot.money.ToString(); }
    }

    protected override bool CanAfford(int selection)
    {
        if (selection >= itemsForSale.Count)
            return false;
        return Player.inst.loot.money >= itemsForSale[selectIndex].worth;
    }

    protected override void Sell()
    {
        Item item = itemsForSale[selectIndex];
        Player pBuyer = buyer as Player;
        // The purchase is refused with a message when the player already has that gear.
        if (item is Gear && pBuyer && !pBuyer.ItemIsUseful(item))
        {
            FloatingScreenText.Create("That item is already equipped or in inventory!", EGUI.screenRect.center, 40, 1f);
            return;
        }
        if (buyer.loot.money >= item.worth)
        {
            item.Sell(buyer, null, false, true);
            FloatingScreenText.Create(item.itemName + " bought!", EGUI.screenRect.center, 40, 1f);
        }
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }
}
