using System;
using UnityEngine;

/// <summary>An absorb shield that sets off its skill's effect if it runs out unbroken.</summary>
[Serializable]
public class BlastShieldBuff : AbsorbBuff
{
	public BlastShieldBuff(Entity caster, float power, float dur, NsSkill.Skill sk, GameObject bufParticles, bool Permanent)
		: base(caster, power, dur, bufParticles, Permanent)
	{
		skill = sk;
	}

	protected override void EffectOnEnd()
	{
		if (amount > 0 && skill) skill.EffectFromBuff();
	}
}
