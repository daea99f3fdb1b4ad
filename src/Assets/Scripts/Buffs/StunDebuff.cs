using System;

/// <summary>Stuns its owner for its duration; interrupting stops the skill being cast.</summary>
[Serializable]
public class StunDebuff : Buff
{
	bool interrupts;

	public StunDebuff(Entity caster, float dur, bool interrupting) : base(caster)
	{
		duration = dur;
		stunned = true;
		interrupts = interrupting;
		particles = DefaultStuff.inst.buffEffects.stunned;
		attachTransforms = new enAttach[] { enAttach.head };
	}

	public override void Init()
	{
		base.Init();
		// Only stuns built with interrupting set call InterruptSkills on the owner.
		if (interrupts) owner.InterruptSkills();
	}
}
