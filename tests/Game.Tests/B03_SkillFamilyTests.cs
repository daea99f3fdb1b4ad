using System.Linq;
using NsSkill;
using UnityEngine;
using Xunit;

// B3: each skill family cast with its key (or by its enemy), paying its mana, going on cooldown, then its effect.
public class B03_SkillFamilyTests
{
	static Enemy Target(float dist = 2f)
	{
		return Fight.Foe(Host.Content.skeletonPrefab, Fight.player.transform.forward * dist);
	}

	// Casts the skill of a key at a fresh skeleton in front; checks cost and cooldown; returns the skeleton.
	static Enemy CastAt(int key, int frames, out Skill skill, float dist = 2f, System.Action before = null)
	{
		Player p = Fight.player;
		skill = p.skillManager.skillList[key - 1];
		Skill s = skill;
		// Waits until the skill is off cooldown and nothing is being cast, so the key press is not
		// refused.
		Play.StepUntil(() => !s.onCooldown && !p.skillManager.CastingSkill(), 300);
		Fight.Ready();
		// A distance of 0 spawns no target, for skills aimed at the caster or at movement.
		Enemy e = dist > 0 ? Target(dist) : null;
		if (before != null) before();
		// Mana is read just before the key, so the drop is this cast's cost alone.
		float mana = p.mana.amount;
		Fight.Cast(key, 1);
		// A MovementSkill may report neither casting nor instant; it passes on the cooldown check
		// alone.
		Assert.True(s.casting || s.instant || s is MovementSkill, s.skillName + " did not start");
		Assert.True(s.onCooldown, s.skillName + " not on cooldown");
		// The drop may fall up to 0.3 short of the cost, left for mana regenerated in the frame.
		Assert.InRange(mana - p.mana.amount, s.manaCost - 0.3f, s.manaCost);
		EngineHost.Frames(frames);
		return e;
	}

	static void Clear(Enemy e)
	{
		// Taken out of roomEnemies as well as destroyed; Destroy takes effect at the end of a
		// frame, hence the two frames.
		if (e) { GameC.activeRoom.roomEnemies.Remove(e); Object.Destroy(e.gameObject); }
		EngineHost.Frames(2);
	}

	[Fact]
	public void KnightMeleeFamilies_ComboLeapSpin_CounterAura_Dash()
	{
		Fight.IntoLevelAs("Knight");
		Player p = Fight.player;
		Skill s;

		Enemy e = CastAt(1, 30, out s);                          // MeleeComboAttack: a hit, and a combo stack on the caster
		// Skeletons start at 30. At precision 0 both values are rounded, so any health above 16.5
		// and below 17.5 passes.
		Assert.Equal(30 - 13, e.health.amount, 0);
		Assert.Contains(p.buffManager.buffList, b => b is SkillStacksBuff);
		Clear(e);

		Vector3 from = p.pos;                                     // LeapStrike: the caster leaps to a far target and strikes
		e = CastAt(2, 40, out s, 6f);
		// The target starts 6 away; the leap must close more than 2 of that.
		Assert.True(Vector3.Distance(p.pos, e.pos) < Vector3.Distance(from, e.pos) - 2);
		Assert.True(e.health.amount < 30);
		Clear(e);

		e = CastAt(3, 20, out s);                                 // SpinToWin: all around the caster
		Assert.Equal(30 - 6, e.health.amount, 0);
		Clear(e);

		e = CastAt(4, 30, out s);                                 // Counterattack: the next attacker is hit back and stunned
		Assert.Contains(p.buffManager.buffList, b => b is CounterattackBuff);
		// The skeleton attacks for 5; the counter must take at least 12 from it and stun it.
		e.DoDamage(p, 5, enAttackType.melee);
		Assert.True(e.health.amount <= 30 - 12);
		Assert.True(e.buffManager.stunned);
		Clear(e);

		e = CastAt(5, 70, out s);                                 // DamageAura: ticks on the enemies around
		Assert.Contains(p.buffManager.buffList, b => b is SkillEffectOnBuff);
		Assert.True(e.health.amount < 30);
		Clear(e);

		from = p.pos;                                             // Dash: forward, its cast time long
		// No target; the dash must carry the player more than 3.
		CastAt(6, 20, out s, 0);
		Assert.True(Vector3.Distance(from, p.pos) > 3);
	}

	[Fact]
	public void MageFamilies_BoltFan_DelayedBlast_AbsorbShield_Nova_ShadowStep()
	{
		Fight.IntoLevelAs("Mage");
		Player p = Fight.player;
		Skill s;

		Enemy e = CastAt(1, 40, out s, 4f);                       // RangedAttack: a projectile flies and hits
		Assert.Equal(30 - 8, e.health.amount, 0);
		Clear(e);

		e = CastAt(2, 40, out s, 4f);                             // RangedCone: three projectiles in a fan, the middle one hits
		Assert.Equal(30 - 5, e.health.amount, 0);
		Clear(e);

		e = CastAt(3, 10, out s, 4f);                             // DelayedBlast: nothing until the delay is over
		Assert.Equal(30, e.health.amount, 0);
		EngineHost.Frames(40);
		// 10 frames after the cast nothing had hit; 40 frames later the blast has.
		Assert.Equal(30 - 12, e.health.amount, 0);
		Clear(e);

		float hp = p.health.amount;                               // AbsorbShield: the next 20 damage are absorbed
		e = CastAt(4, 30, out s, 6f);
		Assert.Contains(p.buffManager.buffList, b => b is AbsorbBuff);
		// 15 is under the shield's 20, so health must not change.
		e.DoDamage(p, 15, enAttackType.basic);
		Assert.Equal(hp, p.health.amount, 0);
		Clear(e);

		e = CastAt(5, 30, out s);                                 // FireNova: around the caster
		Assert.True(e.health.amount <= 30 - 6);
		Clear(e);

		Vector3 from = p.pos;                                     // ShadowStep: a blink forward
		CastAt(6, 30, out s, 0);
		Assert.True(Vector3.Distance(from, p.pos) > 3);
	}

	[Fact]
	public void RangerFamilies_SprayDot_Grenade_SelfBuff_Heal_DelayedProjectiles()
	{
		Fight.IntoLevelAs("Ranger");
		Player p = Fight.player;
		Skill s;

		Enemy e = CastAt(1, 0, out s, 4f);                        // RangedSpam: a spray of projectiles, spread
		var aims = new System.Collections.Generic.HashSet<float>();
		// The lambda records each live projectile's heading and never returns true, so it runs all
		// 50 frames.
		Play.StepUntil(() => { foreach (Projectile pr in Object.FindObjectsOfType<Projectile>()) aims.Add(pr.transform.forward.x); return false; }, 50);
		// More than one distinct heading shows the spray spreads.
		Assert.True(aims.Count > 1);
		Assert.True(e.health.amount <= 30 - 2);
		Clear(e);

		e = CastAt(2, 40, out s, 4f);                             // RangedWithDoT: the hit, then damage over time
		Assert.Contains(e.buffManager.buffList, b => b is DotDebuff);
		float afterHit = e.health.amount;
		EngineHost.Frames(70);
		Assert.True(e.health.amount <= afterHit - 2);
		Clear(e);

		e = CastAt(3, 60, out s, 4f);                             // GrenadeToss: a bomb thrown, blasting after its delay
		Assert.Equal(30 - 10, e.health.amount, 0);
		Clear(e);

		float done = p.buffManager.GetMod(enBuffMod.dmgDone);     // SelfBuff: damage done × 1.5 for a while
		CastAt(4, 30, out s, 0);
		// The cast must multiply whatever dmgDone was before by 1.5.
		Assert.Equal(done * 1.5f, p.buffManager.GetMod(enBuffMod.dmgDone), 3);

		float hp = 0;                                              // Heal: the caster heals itself
		// Health is lowered in the hook, after the cooldown wait, so regeneration before the cast
		// does not count.
		CastAt(5, 30, out s, 0, () => { p.ChangeHealth(-40); hp = p.health.amount; });
		Assert.True(p.health.amount >= hp + 15 - 0.01f);

		e = CastAt(6, 60, out s, 4f);                             // DelayedProjectiles: orbs fall on the target
		Assert.True(e.health.amount < 30);
	}

	[Fact]
	public void EnemyFamilies_Boomerang_Grip_BlastShield_Lance_Passive_Block_Spawn()
	{
		Fight.IntoLevelAs("Knight");
		Player p = Fight.player;
		Enemy mage = Fight.Foe(Host.Content.skeletonMage, p.transform.forward * 5f);
		// Stunned, its AI rests; each skill is then cast as the AI casts it (SkillManager.UseSkill at its target).
		mage.buffManager.AddBuff(new StunDebuff(null, 100, false));
		System.Func<string, int, Skill> cast = (name, frames) =>
		{
			Skill sk = Fight.Skill(mage, name);
			Play.StepUntil(() => !sk.onCooldown && !mage.skillManager.CastingSkill(), 300);
			// UseSkill returns whether the cast started; the name is the failure message.
			Assert.True(mage.skillManager.UseSkill(sk, p), name);
			Assert.True(sk.onCooldown);
			EngineHost.Frames(frames);
			return sk;
		};

		float hp = p.health.amount;                               // RangedAttack with a boomerang projectile
		cast("Bone Boomerang", 20);
		Assert.NotNull(Object.FindObjectOfType<BoomerangProjectile>());
		EngineHost.Frames(20);
		Assert.True(p.health.amount < hp);

		cast("Bone Grip", 40);                                    // DeathGrip: the player is pulled next to the caster
		// At precision 0 both sides are rounded: 1.5 becomes 2, so distances from 1.5 to 2.5 pass.
		Assert.Equal(1.5f, Vector3.Distance(p.pos, mage.pos), 0);
		Assert.True(Fight.Skill(mage, "Bone Nova").onCooldown);   // a passive trigger: the grip's hit set the nova off

		cast("Bone Shield", 25);                                  // BlastShield: an absorb that blasts when it expires
		Assert.Contains(mage.buffManager.buffList, b => b is BlastShieldBuff);
		hp = p.health.amount;
		EngineHost.Frames(100);
		Assert.True(p.health.amount < hp);

		cast("Aether Lance", 20);                                 // AetherLance: the lance grows, then breaks
		// Unity names an instantiated copy after its prefab with "(Clone)".
		Assert.NotNull(GameObject.Find("Aether Lance Object(Clone)"));
		EngineHost.Frames(60);
		Assert.Null(GameObject.Find("Aether Lance Object(Clone)"));

		Skill nova = Fight.Skill(mage, "Bone Nova");              // a passive skill: hitting the mage sets its nova off
		hp = p.health.amount;
		p.DoDamage(mage, 1, enAttackType.melee);
		Assert.True(p.health.amount < hp);
		Assert.True(nova.onCooldown);
		// A skill on cooldown is refused by UseSkill.
		Assert.False(mage.skillManager.UseSkill(nova, p));

		Enemy guard = Fight.Foe(Host.Content.skeletonGuard, p.transform.forward * 2f);   // Block: a hit is blocked and countered
		guard.buffManager.AddBuff(new StunDebuff(null, 100, false));
		EngineHost.Frames(35);
		Assert.True(guard.skillManager.UseSkill(Fight.Skill(guard, "Bone Block"), p));
		float guardHp = guard.health.amount;
		hp = p.health.amount;
		p.DoDamage(guard, 20, enAttackType.melee);
		// The guard loses at most 2 of the 20, and the counter takes 4 from the player.
		Assert.True(guard.health.amount >= guardHp - 2);
		Assert.Equal(hp - 4, p.health.amount, 0);

		Enemy necro = Fight.Foe(Host.Content.necromancer, p.transform.forward * 4f);   // SpawnEnemy: a skeleton is raised
		necro.buffManager.AddBuff(new StunDebuff(null, 100, false));
		int count = GameC.activeRoom.roomEnemies.Count;
		EngineHost.Frames(35);
		Assert.True(necro.skillManager.UseSkill(Fight.Skill(necro, "Raise Dead"), p));
		EngineHost.Frames(40);
		Assert.Equal(count + 1, GameC.activeRoom.roomEnemies.Count);
		// The raised skeleton is the last room enemy and is marked summoned.
		Assert.True(GameC.activeRoom.roomEnemies.Last().enemyVars.isSummoned);
	}

	[Fact]
	public void ShaperChangeStance_SwapsTheSkillSet()
	{
		Fight.IntoLevelAs("Shaper");
		Player p = Fight.player;
		// Empty slots are skipped; the joined names stand for the whole skill set.
		string before = string.Join(",", p.skillManager.skillList.Where(x => x).Select(x => x.skillName));
		Skill change = p.skillManager.skillList.First(x => x is ChangeStance);
		// The slot index plus 1 is its key.
		int key = p.skillManager.skillList.IndexOf(change) + 1;
		FightExt.CastWhenReady(key, 20);
		Assert.NotEqual(before, string.Join(",", p.skillManager.skillList.Where(x => x).Select(x => x.skillName)));
	}
}
