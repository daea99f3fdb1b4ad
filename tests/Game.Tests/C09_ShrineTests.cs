using System.Linq;
using NsGear;
using NsGUI;
using NsMap;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// C9: blessings for essence at the Dragon shrine (ShrineGUIn), the free greater blessing beside it, and the start
// room's gear shrine (IMGUI GearShrineGUI).
public class C09_ShrineTests
{
	[Fact]
	public void TheShrineSellsBlessingsForEssenceAndTheGreaterBlessingIsFree()
	{
		Play.IntoFirstLevel();
		World.Enter(World.RoomOf(enRoomType.shrine));
		Player p = Player.inst;
		Shrine shrine = World.All<Shrine>().Single();
		Assert.Equal("Press F: Contact the Dragon", World.StandBy(shrine.pos));
		World.PressF();
		Assert.True(ShrineGUIn.inst.toggledOn);
		Assert.Contains("Reaped essence: 0", EngineHost.ScreenTexts());
		Assert.Contains("Blessing of Might", EngineHost.ScreenTexts());

		// Moving the focus (keys or pad) onto another blessing selects it.
		EventSystem.current.SetSelectedGameObject(World.All<ShrineGUIButton>().Single(b => b.item.buffName == "Blessing of Vigor").gameObject);
		EngineHost.Frames(1);
		Assert.Contains("Damage taken", ShrineGUIn.inst.itemDescription.text);

		// Short of essence: the button can't be pressed, and SellItem refuses.
		EngineHost.Click("Blessing of Vigor");
		Assert.False(ShrineGUIn.inst.buyingButton.interactable);
		EngineHost.Click("Ask for this blessing (10 essence)");
		// Called directly as well, so the refusal is shown to hold in SellItem itself and not only
		// in the disabled button.
		ShrineGUIn.inst.SellItem();
		Assert.DoesNotContain(p.buffManager.buffList, b => b.isShrineBuff);

		EngineHost.Click("Leave");
		// 15 essence: the 10-essence blessing leaves 5, as checked below.
		p.loot.AddLoot(new Loot(0, 15));
		// Read before the purchase; Vigor scales it by 0.9, so 1.0 would become 0.9.
		float taken = p.buffManager.GetMod(enBuffMod.dmgTaken);
		World.PressF();
		EngineHost.Click("Blessing of Vigor");
		EngineHost.Click("Ask for this blessing (10 essence)");
		Assert.Equal(5, p.loot.essence);
		BuyableBuff vigor = (BuyableBuff)p.buffManager.buffList.Single(b => b.isShrineBuff);
		Assert.Equal(2, vigor.buffId);
		Assert.True(vigor.permanent);
		// Compared to 3 decimal places, since float products are not exact.
		Assert.Equal(0.9f * taken, p.buffManager.GetMod(enBuffMod.dmgTaken), 3);
		// The 5 essence left is short of another 10, so the button goes off again.
		Assert.False(ShrineGUIn.inst.buyingButton.interactable);
		EngineHost.Click("Leave");

		// The greater blessing stands by the shrine: it gives the Dragon's Fang, once.
		GreaterBlessingObject greater = World.All<GreaterBlessingObject>().Single();
		Assert.Equal("Press F: Gain the Dragon's Fang as the Dragon's gift", World.StandBy(greater.pos));
		World.PressF();
		Assert.Equal("Dragon's Fang", p.gearManager.equippedShrine.itemName);
		ShrineGear fang = p.gearManager.equippedShrine;
		// A second F gives nothing new: the same Fang stays equipped and the refusal shows.
		World.PressF();
		Assert.Same(fang, p.gearManager.equippedShrine);
		Assert.Contains("I have this blessing already", EngineHost.ScreenTexts());
	}

	[Fact]
	public void TheGearShrineSellsItsGearForEssenceAndRefusesWhenShort()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		GearShrine gearShrine = World.All<GearShrine>().Single();
		Assert.Equal("Press F: Chant", World.StandBy(gearShrine.pos));
		World.PressF();
		EngineHost.Frames(1);
		Assert.Contains("<size=30>._Shrine_.</size>  Essence: 0", EngineHost.ScreenTexts());
		Assert.Contains("Dragon's Fang", EngineHost.ScreenTexts());
		Assert.Contains("Can't afford", EngineHost.ScreenTexts());
		Assert.True(GameC.paused);
		EngineHost.Click("Exit (X)");
		EngineHost.Frames(2);
		Assert.False(GameC.paused);
		Assert.Null(p.gearManager.equippedShrine);

		// 20 of each, the Fang's price in gold and essence, so both end at 0.
		p.loot.AddLoot(new Loot(20, 20));
		float done = p.buffManager.GetMod(enBuffMod.dmgDone);
		World.PressF();
		EngineHost.Frames(1);
		EngineHost.Click("Buy");
		EngineHost.Frames(1);
		Assert.Equal("Dragon's Fang", p.gearManager.equippedShrine.itemName);
		Assert.Equal(0, p.loot.essence);
		Assert.Equal(0, p.loot.money);       // the shrine's gear is charged in essence and (Item.Sell) in gold
		// The Fang adds a quarter to damage done: 1.0 becomes 1.25.
		Assert.Equal(1.25f * done, p.buffManager.GetMod(enBuffMod.dmgDone), 3);
		EngineHost.Click("Exit (X)");
	}
}
