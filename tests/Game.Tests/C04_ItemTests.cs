/*
 * Follows the runed blade from the start room's Old Chest. It is picked up, then equipped by
 * clicking its inventory slot in the character menu, and the sword it replaces is then dropped.
 * Once equipped, the blade's skill leads the skill list and its first buff is on the player. Each
 * of its 8 enchants has a single effect that points back to the blade.
 */
using System.Linq;
using NsGear;
using NsGUI;
using NsMap;
using UnityEngine;
using Xunit;

// C4 and C5: an item is picked up from the ground, equipped from the character menu (its modifiers, skill and
// enchants armed) and dropped back on the ground.
public class C04_ItemTests
{
	[Fact]
	public void TheChestsBladeIsPickedUpEquippedFromTheMenuAndDropped()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		LootChest chest = World.All<LootChest>().Single(c => c.name == "Old Chest");
		World.StandBy(chest.pos);
		World.PressF();
		Weapon blade = World.All<Weapon>().Single(w => w.itemID == Host.Content.runedBlade.itemID);
		// The sword is kept before equipping because equipping the blade moves it into the
		// inventory, where the final drop takes it from.
		Weapon sword = p.gearManager.equippedWeapon;

		World.StandBy(blade.pos);
		World.PressF();
		Assert.Equal(Item.enGearStatus.inInventory, blade.gearStatus);
		Assert.Contains(blade, p.gearManager.inventoryItems);

		EngineHost.Press(KeyCode.C);
		EngineHost.Frames(2);
		Assert.True(CharacterMenuNew.inst.toggledOn);
		InventorySlot slot = World.All<InventorySlot>().Single(s => s.item == blade);
		EngineHost.Click(slot.name);
		EngineHost.Frames(2);
		Assert.Same(blade, p.gearManager.equippedWeapon);
		Assert.Equal(Item.enGearStatus.equipped, blade.gearStatus);
		Assert.Same(blade.skill, p.skillManager.skillList[0]);
		Assert.Contains(blade.buffsFromThisGear[0], p.buffManager.buffList);
		Assert.Equal(8, blade.enchants.Length);
		Assert.All(blade.enchants, e => Assert.Same(blade, e.enchantEffects.Single().owningGear));
		Assert.Contains(sword, p.gearManager.inventoryItems);

		sword.Drop();
		Assert.Equal(Item.enGearStatus.ground, sword.gearStatus);
		Assert.DoesNotContain(sword, p.gearManager.inventoryItems);
		Assert.True(sword.CanBeInteractedWith);
	}
}
