using System;
using UnityEngine;

/// <summary>Damage over time: every tick, damagePerSecond * tickFreq per stack, dealt by the caster.</summary>
[Serializable]
public class DotDebuff : Buff
{
	float damagePerSecond;

	public DotDebuff(Entity caster, float DamagePerSecond, float dur, float TickFreq, NsSkill.Skill sk, int StackMax, GameObject bufParticles) : base(caster)
	{
		damagePerSecond = DamagePerSecond;
		duration = dur;
		tickFreq = TickFreq;
		hasEffectOnTick = true;
		skill = sk;
		stackMax = StackMax;
		canStack = true;
		particles = bufParticles;
	}

	public override bool ReapplyCheck(Buff newBuff)
	{
		return !BuffsAreSame(newBuff, true);
	}

	protected override void EffectOnTick()
	{
		float damage = damagePerSecond * tickFreq * stacks;
		if (caster) caster.DoDamage(owner, damage, enAttackType.periodic, skill);
		else owner.TakeDamage(new Hit(damage, null, owner, enAttackType.periodic, skill));
	}

	protected override void EffectOnEnd()
	{
		EffectOnTick(); // the tick due as it runs out
	}
}
