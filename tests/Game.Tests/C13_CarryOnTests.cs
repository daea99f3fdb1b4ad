using System.Linq;
using NsGear;
using NsGUI;
using NsMap;
using UnityEngine;
using Xunit;

// C13: the character (gear with its enchants, inventory, shrine blessing, loot, level) goes on to the next level and,
// saved by the IDs that IDManager finds items, enchants and buffs by, comes back with Continue in the next run.
public class C13_CarryOnTests : System.IDisposable
{
	// Continue leaves the saved character in Player.playerDataForInitialization, never cleared (slips.md: Leave).
	public void Dispose()
	{
		// A private static field, reached by reflection and set to null so the next test does not
		// start from this character.
		typeof(Player).GetField("playerDataForInitialization", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void TheCharacterGoesOnToTheNextLevelAndComesBackWithContinue()
	{
		Play.IntoFirstLevel();
		string folder = Play.dataFolder;
		World.Ready();
		Player p = Player.inst;
		World.StandBy(World.All<LootChest>().Single(c => c.name == "Old Chest").pos);
		World.PressF();                                                  // +20 gold, +20 essence, the runed blade
		World.StandBy(World.All<Weapon>().Single(w => w.itemID == 10).pos);
		World.PressF();
		// The blade with ID 10 picked up above is put on, so it and its enchants are saved as
		// equipped.
		p.gearManager.EquipGear(p.gearManager.inventoryItems.OfType<Weapon>().Single(w => w.itemID == 10));
		World.Enter(World.RoomOf(enRoomType.shrine));
		World.StandBy(World.All<Shrine>().Single().pos);
		World.PressF();
		EngineHost.Click("Blessing of Vigor");
		EngineHost.Click("Ask for this blessing (10 essence)");         // essence 20 -> 10
		EngineHost.Click("Leave");
		// 12 in the third place is enough for level 2.
		p.loot.AddLoot(new Loot(0, 0, 12));
		p.CheckLevelUp();
		Assert.Equal(2, p.playerLevel);

		GameC.inst.NextLevel();
		// Return submits the dialogs on the way; index 2 shows the next level has loaded.
		Assert.True(Play.StepUntil(() => AFlow.InLevel() && GameC.inst.nextLevelIndex == 2, 600, KeyCode.Return));
		// The same Player object is carried on, not rebuilt.
		Assert.Same(p, Player.inst);
		Check(p);

		// The checkpoint names each thing by its ID; the next run's Continue rebuilds the character from them.
		ItemData blade = GameC.inst.currentPlayerData.equippedItemIds.Single(d => d.gearID == 10);
		// Range(3, 8) is IDs 3 to 10.
		Assert.Equal(Enumerable.Range(3, 8), blade.enchantIDs.OrderBy(i => i));
		// Buff 2 is the Blessing of Vigor.
		Assert.Equal(new[] { 2 }, GameC.inst.currentPlayerData.buffs);
		// A new run over the same data folder, so Continue finds the checkpoint.
		Play.Start(folder);
		EngineHost.Click("Continue");
		Assert.True(Play.StepUntil(AFlow.InLevel, 300, KeyCode.Return));
		World.Ready();
		// Rebuilt this time: a new Player object.
		Assert.NotSame(p, Player.inst);
		Check(Player.inst);
	}

	static void Check(Player p)
	{
		Weapon blade = p.gearManager.equippedWeapon;
		Assert.Equal(10, blade.itemID);
		Assert.Equal(Enumerable.Range(3, 8), blade.enchants.Select(e => e.ID).OrderBy(i => i));
		// Each enchant's effect points back to this blade.
		Assert.All(blade.enchants, e => Assert.Same(blade, e.enchantEffects.Single().owningGear));
		Assert.Equal(3, p.gearManager.equippedArmor.itemID);
		Assert.Contains(p.gearManager.inventoryItems, i => i.itemID == 2);               // the short sword
		Assert.Equal(2, p.gearManager.inventoryItems.OfType<ConsumableItem>().Single().stacks);
		Assert.Contains(p.buffManager.buffList, b => b.isShrineBuff && b.buffId == 2);
		Assert.Equal(20, p.loot.money);
		Assert.Equal(10, p.loot.essence);
		Assert.Equal(2, p.playerLevel);
	}
}
