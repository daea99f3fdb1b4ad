using System.Linq;
using NsGear;
using NsGUI;
using NsMap;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// C8: the outpost's merchant sells his stock through VendorGUI: the price in gold, refused when short.
public class C08_VendorTests
{
	[Fact]
	public void TheMerchantSellsForGoldAndRefusesWhenShort()
	{
		Play.IntoFirstLevel();
		World.Enter(World.RoomOf(enRoomType.outPost));
		Player p = Player.inst;
		Vendor vendor = World.All<Vendor>().Single();
		Assert.Equal("Press F: Talk to Merchant", World.StandBy(vendor.pos));
		World.PressF();
		Assert.True(VendorGUI.inst.toggledOn);
		// The player starts with no gold.
		Assert.Contains("Owned gold: 0", EngineHost.ScreenTexts());

		// Moving the focus (keys or pad) onto another item selects that item.
		VendorGUIButton other = World.All<VendorGUIButton>().First(b => b.item != vendor.itemList[0]);
		// Selecting through the EventSystem works the same way keys or a pad move the focus.
		EventSystem.current.SetSelectedGameObject(other.gameObject);
		EngineHost.Frames(1);
		Assert.StartsWith("<size=24>" + other.item.itemName, VendorGUI.inst.itemDescription.text);

		// The stock's gear costs its worth and one gold for each enchant the merchant put on it.
		foreach (Gear g in vendor.itemList.OfType<Gear>())
			Assert.Equal(Host.Content.itemSets.SelectMany(s => s.items).First(i => i.itemID == g.itemID).worth + g.enchants.Sum(e => e.enchantPower), g.worth);

		// With no gold the Buy button can't be pressed: nothing is bought.
		Item wanted = vendor.itemList.First(i => !(i is Gear) || p.ItemIsUseful(i));   // the merchant won't sell gear one has
		VendorGUIButton button = World.All<VendorGUIButton>().Single(b => b.item == wanted);
		// The item's button is clicked by its displayed name.
		EngineHost.Click(button.nameText.text);
		string buy = string.Format("Buy ({0} gold)", wanted.worth);
		Assert.Contains(buy, EngineHost.ScreenTexts());
		// With 0 gold the Buy button is not interactable.
		Assert.False(VendorGUI.inst.buyingButton.interactable);
		int carried = p.gearManager.inventoryItems.Count();
		// Clicking the button anyway must change nothing.
		EngineHost.Click(buy);
		Assert.Equal(0, p.loot.money);
		Assert.Equal(carried, p.gearManager.inventoryItems.Count());
		wanted.Sell(p);                                           // Item.Sell refuses too
		Assert.Equal(carried, p.gearManager.inventoryItems.Count());

		// With gold enough it sells: the price leaves the purse, a copy of the item comes into the inventory.
		EngineHost.Click("Leave");
		p.loot.AddLoot(new Loot(50));
		// The player still stands by the merchant, so F reopens the shop.
		World.PressF();
		EngineHost.Click(World.All<VendorGUIButton>().Single(b => b.item == wanted).nameText.text);
		Assert.True(VendorGUI.inst.buyingButton.interactable);
		EngineHost.Click(buy);
		Assert.Equal(50 - wanted.worth, p.loot.money);
		Assert.Contains("Owned gold: " + (50 - wanted.worth), EngineHost.ScreenTexts());
		Item bought = p.gearManager.inventoryItems.Last(i => i.itemID == wanted.itemID);
		// The purchase is a copy, and the original stays in the merchant's stock.
		Assert.NotSame(wanted, bought);
		Assert.Contains(vendor.itemList, i => i == wanted);

		// The stock is drawn by rarity: an item of rarity 10 is never picked.
		ItemSetPrefab stock = Host.Content.itemSets.First(s => s.name == "Crypt Stock");
		stock.items[0].rarity = 10;
		// Ten draws of three make sure the rarity-10 item is never picked.
		for (int i = 0; i < 10; i++)
			Assert.DoesNotContain(stock.items[0], stock.PickRandomItems(3));
	}
}
