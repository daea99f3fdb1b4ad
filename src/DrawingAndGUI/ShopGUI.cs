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
		if(Instance != null) return;
        if (backGround == null)
        {
            backGround = Singleton<DefaultStuff>.inst.defaultBgImages.shopBg;
        }
		itemsForSale = lp.itemList;
        base.Init();
    }

    protected override void SetTexts()
    {
        List<string> itemNs = new List<string>();
        List<string> descs = new List<string>();
        for (int i = 0; i < itemsForSale.Count; i++)
        {
            Item current = itemsForSale[i];
            string nameee = itemsForSale[i].itemName;
            string desccc = current.itemName;
            Gear cGear = current as Gear;
            if (cGear)
            {
                if (cGear.isEnchanted)
                    nameee = "<color=#b0b0d0>*" + nameee + "*</color>";
                desccc += string.Format(" (slot: {0})", current.gearSlot.ToString());
            }
            desccc = "<size=30>" + desccc + "</size>\n";
            desccc += current.description + "\nCost: " + current.worth;

            if (cGear)
            {
                Weapon cWeapon = cGear as Weapon;
                desccc += "\n\nMain skill: " + cGear.skill.skillName;
                if (cWeapon && cWeapon.secondarySkill)
                    desccc += "\n\nSecondary skill: " + cWeapon.secondarySkill.skillName;
            }
            itemNs.Add(nameee);
            descs.Add(desccc);
        }

        itemNames = itemNs.ToArray();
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
