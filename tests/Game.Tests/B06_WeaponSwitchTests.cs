/*
 * Pressing E swaps the Knight between the Knight Blade and the Short Sword, and skill slots 1–2
 * follow the equipped weapon; the stowed weapon waits in the inventory, and a second press
 * restores the starting weapon and skills.
 */
using UnityEngine;
using Xunit;

// B6: the weapon-switch key equips the other weapon and changes skill slots 1–2.
public class B06_WeaponSwitchTests
{
	[Fact]
	public void SwitchKeySwapsTheWeaponsAndTheirSkills()
	{
		Fight.IntoLevelAs("Knight");
		Player p = Fight.player;
		Assert.Equal("Knight Blade", p.gearManager.equippedWeapon.itemName);
		Assert.Equal("Combo Slash", p.skillManager.skillList[0].skillName);
		Assert.Equal("Leap Strike", p.skillManager.skillList[1].skillName);

		EngineHost.Press(KeyCode.E);
		EngineHost.Frames(2);
		Assert.Equal("Short Sword", p.gearManager.equippedWeapon.itemName);
		Assert.Equal("Slash", p.skillManager.skillList[0].skillName);
		Assert.Equal("Heavy Strike", p.skillManager.skillList[1].skillName);
		Assert.Contains(p.gearManager.inventoryItems, i => i.itemName == "Knight Blade");

		// A second press brings back the starting weapon and its skills.
		EngineHost.Press(KeyCode.E);
		EngineHost.Frames(2);
		Assert.Equal("Knight Blade", p.gearManager.equippedWeapon.itemName);
		Assert.Equal("Combo Slash", p.skillManager.skillList[0].skillName);
	}
}
