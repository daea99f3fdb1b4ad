using UnityEngine;
using Xunit;

// B5: holding Left Shift with a sword that can block: the first hit is countered (attacker hurt and stunned), later
// hits are halved, the player walks at half speed; letting go ends it.
public class B05_BlockTests
{
	[Fact]
	public void HoldingShiftBlocksCountersThenHalvesDamageAndSlows()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		Enemy e = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 2f);
		// The stun keeps the skeleton's own attacks from changing the numbers.
		e.buffManager.AddBuff(new StunDebuff(null, 100, false));
		EngineHost.Frames(100);                                  // the counter recharges 3 s after the sword is drawn

		EngineHost.SetKey(KeyCode.LeftShift, true);
		EngineHost.Frames(2);
		// Holding Shift halves the speed modifier.
		Assert.Equal(0.5f, p.buffManager.GetMod(enBuffMod.speed), 3);
		float hp = p.health.amount;
		e.DoDamage(p, 10, enAttackType.melee);                  // countered: no damage, the attacker takes 5 and is stunned
		Assert.Equal(hp, p.health.amount, 1);
		// 30 − 5 = 25.
		Assert.Equal(25, e.health.amount);
		Assert.Contains(e.buffManager.buffList, b => b is StunDebuff && b.owner == e && b.stunned);
		e.DoDamage(p, 10, enAttackType.melee);                  // then blocked: 10 × 0.5 (block) × 0.9 (leather armour)
		// 10 × 0.5 × 0.9 = 4.5, checked between 4 and 5.
		Assert.InRange(hp - p.health.amount, 4, 5);

		EngineHost.SetKey(KeyCode.LeftShift, false);
		EngineHost.Frames(2);
		// Letting go puts the speed modifier back to 1.
		Assert.Equal(1f, p.buffManager.GetMod(enBuffMod.speed), 3);
	}
}
