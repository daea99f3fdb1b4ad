using System;
using UnityEngine;

/// <summary>A shield that absorbs damage up to its amount, then breaks.</summary>
[Serializable]
public class AbsorbBuff : Buff
{
	public float amount;

	public AbsorbBuff(Entity caster, float power, float dur, GameObject bufParticles, bool Permanent) : base(caster)
	{
		amount = power;
		duration = dur;
		permanent = Permanent;
		// A null particle prefab falls back to the default absorb effect.
		particles = bufParticles ? bufParticles : DefaultStuff.inst.buffEffects.absorb;
	}

	/// <summary>Takes what it can of the damage and returns the rest; breaks when used up.</summary>
	public float Absorb(float damage)
	{
		// Example: amount 30 against damage 50 absorbs 30, removes the shield and returns 20.
		float absorbed = Mathf.Min(amount, damage);
		amount -= absorbed;
		if (amount <= 0) Remove();
		return damage - absorbed;
	}
}
