/*
 * Shrine shop that sells the owner's buyable buffs and shrine gear from one list. SetTexts puts
 * every buff first and every gear after them, and CanAfford and Sell map the selected index back:
 * with 2 buffs, index 3 is gear 1. Buffs are paid from the buyer's essence and added to the
 * buyer's buff manager. Gear is paid from Player.inst's essence and handed to the buyer through
 * ShrineGear.Sell. Close clears Instance, and Init returns without setting up while Instance is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShrineGUI : ShopGUI_Base<NsMap.Shrine>
{
    BuyableBuff[] buffsForSale;
    NsGear.ShrineGear[] gearForSale;

    static ShrineGUI Instance;

    public ShrineGUI(NsMap.Shrine Owner, Entity interactor) : base(Owner, interactor) { }

    public override void Init()
    {
        if (Instance != null)
            return;

        // Falls back to the default shrine background only when no background has been set.
        if (backGround == null)
            backGround = DefaultStuff.inst.defaultBgImages.shrineBg;

        buffsForSale = shopOwner.buyableBuffs;
        gearForSale = shopOwner.shrineGears;
        base.Init();
    }

    protected override void SetTexts()
    {
        List<string> names = new List<string>();
        List<string> descs = new List<string>();
        for (int i = 0; i < buffsForSale.Length; ++i)
        {
            BuyableBuff bb = buffsForSale[i];
            names.Add(bb.buffName);
            descs.Add(string.Format("{0}\n\nCost: {1}", bb.description, bb.worth));
        }

        for (int i = 0; i < gearForSale.Length; ++i)
        {
            NsGear.ShrineGear sg = gearForSale[i];
            names.Add(sg.itemName);
            descs.Add(string.Format("<b>{0}</b>\n{1}", sg.itemName, sg.description));
        }

        itemNames = names.ToArray();
        itemDescriptions = descs.ToArray();
    }

    protected override string titleText
    {
        get
        {
            return "<size=30>._Shrine_.</size>" + "  Essence: " + buyer.loot.essence.ToString();
        }
    }

    protected override bool CanAfford(int selection)
    {
        // An index past the combined list can buy nothing. The checks below read the selectIndex
        // field, which Draw passes in as selection.
        if (selection >= buffsForSale.Length + gearForSale.Length)
            return false;

        if (selectIndex < buffsForSale.Length)
            return Player.inst.loot.essence >= buffsForSale[selectIndex].worth;
        else
            return Player.inst.loot.essence >= gearForSale[selectIndex - buffsForSale.Length].worth;
    }

    protected override void Sell()
    {
        if (selectIndex < buffsForSale.Length)
        {
            BuyableBuff bb = buffsForSale[selectIndex];
            if (buyer.loot.essence >= bb.worth)
            {
                buyer.loot.essence -= bb.worth;
                // Marks the buff as bought at a shrine before the buff manager receives it.
                bb.isShrineBuff = true;
                Debug.Log("Gained buff " + bb.buffName);
                buyer.buffManager.AddBuff(bb, true);
                FloatingScreenText.Create("The Dragon has blessed you!", EGUI.screenRect.center, 40, 1, true, 0, true);
            }
        }
        else
        {
            NsGear.ShrineGear sg = gearForSale[selectIndex - buffsForSale.Length];
            if (Player.inst.loot.essence >= sg.worth)
            {
                Player.inst.loot.essence -= sg.worth;
                Debug.Log("Gained shrinegear " + sg.itemName);
                sg.Sell(buyer, null, true, true);
                FloatingScreenText.Create("The Dragon has blessed you!", EGUI.screenRect.center, 40, 1, true, 0, true);
            }
        }
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }
}
