using System.Linq;
using UnityEngine;
using Xunit;

// B4: Entity.DoDamage → TakeDamage: damage × the attacker's modifiers, reduced by the target's and by absorb shields
// (not for traps), a floating number, and hit enemies aggro their neighbours.
public class B04_HitTests
{
	[Fact]
	public void DamageIsMultipliedReducedAbsorbedAndAggroesTheNeighbours()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		Enemy e = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 4f);
		Enemy neighbour = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 4f + p.transform.right * 2f);
		// Not aggroed yet, so only the hit next to it can turn it.
		Assert.False(neighbour.enemyVars.aggro);

		p.DoDamage(e, 4, enAttackType.basic);                                   // plain
		// Skeletons start at 30: 30 − 4.
		Assert.Equal(26, e.health.amount);
		Assert.True(e.enemyVars.aggro && neighbour.enemyVars.aggro);            // the hit one and its neighbour turn on the player
		EngineHost.Frames(1);
		// The floating number appears a frame after the hit.
		Assert.Contains("-4", EngineHost.ScreenTexts());

		p.buffManager.AddBuff(new GenericModifierBuff(new BuffModifiers(1, 1, 1, 2, 1, 1, 1, 1)));  // damage done × 2
		e.buffManager.AddBuff(new GenericModifierBuff(new BuffModifiers(1, 1, 1, 1, 0.5f, 1, 1, 1))); // damage taken × 0.5
		p.DoDamage(e, 4, enAttackType.basic);
		// 4 × 2 (done) × 0.5 (taken) = 4: 26 → 22.
		Assert.Equal(22, e.health.amount);

		e.buffManager.AddBuff(new AbsorbBuff(e, 3, 10, null, false));           // a 3-point shield takes the first 3
		p.DoDamage(e, 4, enAttackType.basic);                                   // 8 × 0.5 = 4, 3 absorbed
		Assert.Equal(21, e.health.amount);
		// Used up, the shield is removed from the buff list.
		Assert.DoesNotContain(e.buffManager.buffList, b => b is AbsorbBuff);
		p.DoDamage(e, 4, enAttackType.basic);                                   // the shield is used up
		// 4 × 2 × 0.5 = 4: 21 → 17.
		Assert.Equal(17, e.health.amount);

		p.DoDamage(e, 4, enAttackType.trap);                                    // traps are not reduced: 4 × 2
		Assert.Equal(9, e.health.amount);
	}
}
