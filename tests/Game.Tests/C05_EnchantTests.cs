using System.Linq;
using NsGear;
using NsMap;
using NsSkill;
using UnityEngine;
using Xunit;

// C5: the runed blade's enchants (one of each effect, each sure to go off) proc on the first hit of its skill.
public class C05_EnchantTests
{
	[Fact]
	public void AHitWithTheRunedBladeSetsOffEachEnchantEffect()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		Weapon blade = (Weapon)Object.Instantiate(Host.Content.runedBlade);
		EngineHost.Frames(1);
		p.gearManager.EquipGear(blade);
		Room room = World.Enter(World.All<Room>().First(r => r.roomType == enRoomType.basicEnemyRoom && !(r is QuestRoom) && r.roomEnemies.Count(e => e.tag == "Enemy") >= 2));
		Enemy target = room.roomEnemies[0], beside = room.roomEnemies[1];
		p.pos = room.grid.roomCenter;
		target.pos = p.pos + new Vector3(1.2f, 0, 0);
		beside.pos = p.pos + new Vector3(-3.5f, 0, 0);        // behind the player: out of the slash, inside the explosion
		beside.gameObject.AddComponent<SphereCollider>();      // a second collider: still hit once
		target.health.SetMax(500);
		target.health.Set(500, true);                          // so that it outlives the hit and keeps its debuffs
		// The player is hurt 40 so that the self heal has room to show its "+3".
		p.ChangeHealth(-40);
		float targetHp = target.health.amount, besideHp = beside.health.amount;

		Assert.True(Play.StepUntil(() => !blade.skill.onCooldown, 60));   // equipping starts the skill's cooldown
		EngineHost.Press(KeyCode.Alpha1);
		Assert.True(Play.StepUntil(() => target.health.amount < targetHp, 60));
		EngineHost.Frames(1);

		Buff[] onTarget = target.buffManager.buffList.ToArray(), onPlayer = p.buffManager.buffList.ToArray();
		Assert.Contains(onTarget, b => b is DotDebuff);                              // DoT
		Assert.Contains(onTarget, b => b is StunDebuff);                             // stun
		Assert.Contains(onPlayer, b => b is AbsorbBuff);                             // absorb shield
		Assert.Contains(onPlayer, b => b is GenericModifierBuff g && g.duration == 3); // modifier buff (fury, 3 s)
		Assert.Contains("+3", EngineHost.ScreenTexts());                            // self heal (its floating number)
		Assert.Equal(9, besideHp - beside.health.amount, 1);                       // explosions around the player, once each
		// Slash 10, bonus damage 5, spectral slash (the skill effect) 4 and the explosion 4 all land on the target.
		Assert.True(targetHp - target.health.amount >= 10 + 5 + 4 + 4, (targetHp - target.health.amount).ToString());

		// A DoT left at duration 0 deals its power over a second, not without end.
		blade.GetComponentInChildren<EnchEffectDot>().dotDuration = 0;
		// The first DoT is waited out, so the next DoT seen is the zero-duration one.
		Assert.True(Play.StepUntil(() => !target.buffManager.buffList.Any(b => b is DotDebuff), 120));
		targetHp = target.health.amount;
		EngineHost.Press(KeyCode.Alpha1);
		Assert.True(Play.StepUntil(() => target.health.amount < targetHp, 60));
		// Health started at 500, so staying over 300 after 45 frames shows the zero-duration DoT
		// stopped.
		EngineHost.Frames(45);
		Assert.True(target.health.amount > 300, target.health.amount.ToString());
	}

	[Fact]
	public void UnequippingGearTurnsOffThePassiveSkillsOnItsChildren()
	{
		Play.IntoFirstLevel();
		Player p = Player.inst;
		Weapon blade = (Weapon)Object.Instantiate(Host.Content.runedBlade);
		FireNova nova = new GameObject("Nova").AddComponent<FireNova>();
		nova.transform.parent = blade.transform;
		// A passive that triggers on damage taken subscribes to OnDamageTaken when its gear is
		// equipped.
		nova.passiveVars.triggerOnDamageTaken = true;
		// Other listeners already exist, so the test compares counts.
		int listeners = p.OnDamageTaken.GetInvocationList().Length;
		p.gearManager.EquipGear(blade);
		Assert.Equal(listeners + 1, p.OnDamageTaken.GetInvocationList().Length);
		p.gearManager.UnEquipGear(enGearSlot.weapon);
		Assert.Equal(listeners, p.OnDamageTaken.GetInvocationList().Length);
	}
}
