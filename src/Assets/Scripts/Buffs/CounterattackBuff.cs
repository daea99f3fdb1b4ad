using System;
using UnityEngine;

/// <summary>
/// Blocks the next hit from a hostile attacker within its window and strikes back: the attacker, if within
/// reach, takes the counter's damage and may be stunned.
/// </summary>
[Serializable]
public class CounterattackBuff : Buff
{
	float reach;
	float damage;
	bool stuns;
	float stunDuration;
	GameObject counterParticles;

	public CounterattackBuff(Entity caster, float Reach, float window, float power, bool Stuns, float StunDuration, GameObject bufParticles, GameObject CounterParticles = null) : base(caster)
	{
		reach = Reach;
		duration = window;
		damage = power;
		stuns = Stuns;
		stunDuration = StunDuration;
		particles = bufParticles;
		counterParticles = CounterParticles;
		blocking = true;
		hasEffectOnDmgTaken = true;
		mods[(int)enBuffMod.dmgTaken] = 0;
	}

	public override void EffectOnDmgTaken(Hit hit)
	{
		Entity attacker = hit.attacker;
		if (owner.TargetIsFriendly(attacker)) return;

		if (attacker.alive && Vector3.Distance(owner.pos, attacker.pos) <= reach)
		{
			Effect.Create(counterParticles, attacker.pos, 0f, true);
			owner.DoDamage(attacker, damage, enAttackType.reaction, skill);
			if (stuns) attacker.buffManager.AddBuff(new StunDebuff(owner, stunDuration, true));
		}
		Remove();
	}
}
