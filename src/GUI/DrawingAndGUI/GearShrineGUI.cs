/*
 * Adapts ShopGUI_Base to a GearShrine, offering its shrine gear for essence instead of gold. Init
 * picks the shrine background when none is set and takes the shrine's gear before the base setup
 * runs. Sell takes the price out of the player's essence before calling the item's Sell, which
 * gets true as its third argument where the gold shop passes false.
 */
using UnityEngine;
using NsMap;
using NsGear;
using System.Linq;

public class GearShrineGUI : ShopGUI_Base<GearShrine> 
{
	private GearShrine owner;
	private ShrineGear[] gearForSale;
	public GearShrineGUI(GearShrine Owner, Entity interacter) : base(Owner, interacter)
    {
		owner = Owner.GetComponent<GearShrine>();
	}
	
	override public void Init()
	{
		if(!backGround)
		{
			backGround = DefaultStuff.inst.defaultBgImages.shrineBg;
		}
		gearForSale = owner.shrineGears;
		base.Init();
	}
	
	override protected void SetTexts()
	{
		itemNames = gearForSale.Select(g => g.itemName).ToArray();
		itemDescriptions = gearForSale.Select(g => string.Format("<b>{0}</b>\n{1}", g.itemName, g.description)).ToArray();
	}
	
	override protected string titleText
	{
		get
		{
			return "<size=30>._Shrine_.</size>" + "  Essence: " + buyer.loot.essence.ToString();
		}
	}
	
	override protected bool CanAfford(int selection)
	{
		if(selection >= gearForSale.Length) return false;
		return Player.inst.loot.essence >= gearForSale[selectIndex].worth;
	}
	
	override protected void Sell()
	{
		var item = gearForSale[selectIndex];
		if(Player.inst.loot.essence >= item.worth)
		{
			Player.inst.loot.essence -= item.worth;
			Debug.Log("Gained shrinegear " + item.itemName);
			item.Sell(buyer, null, true, true);
		}
	}
}
