using System.Linq;
using NsGear;
using NsMap;
using UnityEngine;
using Xunit;

// C6: the chest beside the outpost's merchant is his: opening it pays its loot and item, and angers him.
public class C06_LootChestTests
{
	[Fact]
	public void TakingFromTheMerchantsChestTurnsHimHostile()
	{
		Play.IntoFirstLevel();
		Room outpost = World.Enter(World.RoomOf(enRoomType.outPost));
		Player p = Player.inst;
		Enemy merchant = World.All<Vendor>().Single().ent;
		// Until angered, the merchant is neutral and the room can be left.
		Assert.Equal("Neutral", merchant.tag);
		Assert.True(outpost.canLeave);
		LootChest chest = World.All<LootChest>().Single(c => c.name == "Merchant's Chest");

		// Standing on the far side makes the chest, not the merchant, the nearest object for F.
		p.pos = chest.pos + new Vector3(2, 0, 0);                  // on the far side from the merchant
		EngineHost.Frames(2);
		Assert.Contains("Press F: Open Chest", EngineHost.ScreenTexts());
		float money = p.loot.money;
		World.PressF();
		Assert.Equal(money + 10, p.loot.money);
		Assert.Contains(World.All<Boots>(), b => b.gearStatus == Item.enGearStatus.ground && b.pos == chest.pos);
		Assert.Equal("Enemy", merchant.tag);
		Assert.Contains(merchant, outpost.roomEnemies);
		Assert.Contains("That item is not for sale. You shall pay for it with your life.", EngineHost.ScreenTexts());
		// Twenty frames let canLeave and the combat state update.
		EngineHost.Frames(20);
		Assert.False(outpost.canLeave);
		Assert.True(GameC.inCombat);
	}
}
