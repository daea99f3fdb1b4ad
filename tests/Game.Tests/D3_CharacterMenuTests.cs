using System.Linq;
using NsGear;
using NsGUI;
using NsMap;
using UnityEngine;
using Xunit;

// D3: the inventory button opens CharacterMenuNew: equipped and carried items in InventorySlots, click to equip or
// use, right click to drop, the filter, tooltips; refused in combat unless idle.
public class D3_CharacterMenuTests
{
	static InventorySlot Slot(string name)
	{
		// The first slot with that object name.
		return Object.FindObjectsOfType<InventorySlot>().First(s => s.name == name);
	}

	[Fact]
	public void MenuShowsEquipsUsesFiltersAndDropsItems()
	{
		Walk.IntoLevel();
		Player p = Player.inst;
		EngineHost.Press(KeyCode.C);
		EngineHost.Frames(1);
		Assert.True(CharacterMenuNew.inst.toggledOn);
		Assert.Contains("<size=28>Character</size>", EngineHost.ScreenTexts());
		Assert.Same(p.gearManager.equippedWeapon, Slot("Weapon slot").item);
		Assert.Same(p.gearManager.equippedArmor, Slot("Armor slot").item);
		Assert.Equal("Health Potion", Slot("Inventory slot 1").item.itemName);

		// The tooltip of a slot under the mouse.
		EngineHost.Hover("Inventory slot 1");
		EngineHost.Frames(1);
		Assert.Contains(EngineHost.ScreenTexts(), t => t.Contains("Restores 30 health."));

		// Items from the testing tools; the Boots filter shows only boots; a click equips them.
		EngineHost.Press(KeyCode.F11);
		EngineHost.Frames(1);
		EngineHost.Click("Tools");
		EngineHost.Frames(1);
		EngineHost.Click("Get ALL items");
		EngineHost.Frames(1);
		// The last weapon among carried items; the Boots filter will hide it.
		InventorySlot weaponSlot = Object.FindObjectsOfType<InventorySlot>().Last(s => s.item is Weapon && s.transform.parent.name == "Inventory");
		Weapon weapon = p.gearManager.equippedWeapon;
		EngineHost.Click("Boots");
		Item boots = Slot("Inventory slot 1").item;
		// A slot that the filter emptied does nothing when clicked.
		Assert.False(weaponSlot.icon.gameObject.activeSelf);
		EngineHost.Click(weaponSlot.name);
		EngineHost.Frames(1);
		Assert.Same(weapon, p.gearManager.equippedWeapon);
		// Every slot still showing holds boots, while carried items of other kinds remain.
		Assert.All(Object.FindObjectsOfType<InventorySlot>().Where(s => s.icon.gameObject.activeSelf && s.transform.parent.name == "Inventory"), s => Assert.Equal(enGearSlot.boots, s.item.gearSlot));
		Assert.Contains(p.gearManager.inventoryItems, i => i.gearSlot != enGearSlot.boots);
		EngineHost.Click("Inventory slot 1");
		EngineHost.Frames(1);
		Assert.Same(boots, p.gearManager.equippedBoots);
		Assert.Same(boots, Slot("Boots slot").item);

		// A click on a potion drinks one (the player hurt first); a right click on the hovered slot drops the item.
		EngineHost.Click("All");
		// Hurt first, so the potion's healing can show.
		p.DoDamage(p, 40, enAttackType.reaction);
		// Only shown slots under Inventory count, not the equipped ones.
		InventorySlot potionSlot = Object.FindObjectsOfType<InventorySlot>().First(s => s.icon.gameObject.activeSelf && s.item.itemName == "Health Potion" && s.transform.parent.name == "Inventory");
		ConsumableItem potion = (ConsumableItem)potionSlot.item;
		int stacks = potion.stacks;
		float health = p.health.amount;
		EngineHost.Click(potionSlot.name);
		EngineHost.Frames(1);
		Assert.Equal(stacks - 1, potion.stacks);
		Assert.True(p.health.amount > health);

		InventorySlot swordSlot = Object.FindObjectsOfType<InventorySlot>().First(s => s.icon.gameObject.activeSelf && s.item.itemName == "Short Sword" && s.transform.parent.name == "Inventory");
		Item sword = swordSlot.item;
		EngineHost.Hover(swordSlot.name);
		EngineHost.Frames(1);
		EngineHost.Press(KeyCode.Mouse1);
		EngineHost.Frames(1);
		Assert.DoesNotContain(sword, p.gearManager.inventoryItems);
		// The slot now holds another item or none.
		Assert.NotSame(sword, swordSlot.item);

		// Cancel closes the menu.
		EngineHost.Press(KeyCode.Escape);
		EngineHost.Frames(1);
		Assert.False(CharacterMenuNew.inst.toggledOn);
	}

	[Fact]
	public void InCombatTheMenuOpensOnlyWhenIdleAndAHitClosesIt()
	{
		Walk.IntoLevel();
		Player p = Player.inst;
		Walk.To(Walk.Room(r => r.roomType == enRoomType.basicEnemyRoom && !(r is QuestRoom)));
		Assert.True(GameC.inCombat);

		// Just after a skill: refused, with its message.
		EngineHost.Press(KeyCode.Alpha1);
		// Two frames after the cast the player is not idle.
		EngineHost.Frames(2);
		EngineHost.Press(KeyCode.C);
		EngineHost.Frames(1);
		Assert.False(CharacterMenuNew.inst.toggledOn);
		Assert.Contains("Gotta finish the battle before changing gear...", EngineHost.ScreenTexts());

		// Idle (no hit taken for 4 s, no skill for 3 s): it opens; a melee hit closes it.
		foreach (Enemy e in GameC.activeRoom.roomEnemies) e.enabled = false;
		// 200 frames is about 6.7 s, past the 4 s without a hit.
		Assert.True(Play.StepUntil(() => p.idling, 200));
		EngineHost.Press(KeyCode.C);
		EngineHost.Frames(1);
		Assert.True(CharacterMenuNew.inst.toggledOn);
		// An enemy's melee hit closes the open menu.
		GameC.activeRoom.roomEnemies.First().DoDamage(p, 1, enAttackType.melee);
		EngineHost.Frames(1);
		Assert.False(CharacterMenuNew.inst.toggledOn);
		Assert.Contains("Better finish this battle first...", EngineHost.ScreenTexts());
	}
}
