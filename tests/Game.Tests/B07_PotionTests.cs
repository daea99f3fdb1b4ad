using System.Linq;
using NsGear;
using NsGUI;
using UnityEngine;
using Xunit;

// B7: the potion key drinks a health potion: health and its restorable cap rise by 30, the stack shrinks;
// at full health it says so and keeps the potion.
public class B07_PotionTests
{
	[Fact]
	public void PotionRestoresHealthAndCapAndRefusesAtFullHealth()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		ConsumableItem potions = p.gearManager.inventoryItems.OfType<ConsumableItem>().First(c => c.isHealthPotion);
		// The first level starts with two potions.
		Assert.Equal(2, potions.stacks);

		EngineHost.Press(KeyCode.Q);                             // at full health: refused
		EngineHost.Frames(1);
		Assert.Contains("Already at full health", EngineHost.ScreenTexts());
		EngineHost.Frames(1);
		// Refused at full health, the stack stays at 2.
		Assert.Equal(2, potions.stacks);

		p.ChangeHealth(-60);                                     // 40 left, restorable up to 70
		// 100 − 60 = 40 left; the cap is 40 + 30 % of 100 = 70.
		Assert.Equal(70, p.health.currentMax, 1);
		EngineHost.Press(KeyCode.Q);
		EngineHost.Frames(2);
		// 40 + 30 = 70; up to 71.5 for regeneration in the two frames.
		Assert.InRange(p.health.amount, 70, 71.5f);
		// The cap also rises by 30, back to 100.
		Assert.InRange(p.health.currentMax, 100, 100);
		Assert.Equal(1, potions.stacks);
		Assert.Equal("1", GameC.inst.GetComponentInChildren<PlayerGUI>().potionText.text);
	}
}
