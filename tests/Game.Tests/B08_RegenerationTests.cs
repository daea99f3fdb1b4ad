using UnityEngine;
using Xunit;

// B8: health and mana regenerate every frame, health only up to the restorable cap (30 % of max above what is left
// after a hit), faster out of combat.
public class B08_RegenerationTests
{
	[Fact]
	public void RegenerationStopsAtTheRestorableCapAndIsFasterOutOfCombat()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;

		p.ChangeHealth(-50);                                      // 50 left: the cap falls to 80
		p.ChangeMana(-8);
		// 50 + 30 % of 100 = 80.
		Assert.Equal(80, p.health.currentMax, 1);
		float hp = p.health.amount;
		EngineHost.Frames(30);                                    // out of combat: 10.5 a second
		float outOfCombat = p.health.amount - hp;
		// 30 frames are a second: about 10.5, checked between 9 and 11.
		Assert.InRange(outOfCombat, 9, 11);
		EngineHost.Frames(120);
		// 120 more frames are enough to reach the cap, and health must stop there.
		Assert.Equal(80, p.health.amount, 1);                     // not above the cap
		Assert.Equal(p.mana.max, p.mana.amount, 1);

		Enemy e = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 3f);
		e.buffManager.AddBuff(new StunDebuff(null, 100, false));
		AggroTools.GetAggro(e, p);                                // in combat: the base 0.5 a second
		p.ChangeHealth(-20);
		hp = p.health.amount;
		EngineHost.Frames(30);
		Assert.True(GameC.inCombat);
		// One second at 0.5 a second, checked between 0.3 and 0.7.
		Assert.InRange(p.health.amount - hp, 0.3f, 0.7f);

		Resource rage = new Resource("Rage", 10);                 // a named resource starts full
		rage.Add(-4);
		Assert.Equal(6, rage.amount, 1);
	}
}
