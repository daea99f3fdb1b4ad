using System;

/// <summary>A buff that only changes modifiers (gear, difficulty, an entity's defaults, skill buffs).</summary>
[Serializable]
public class GenericModifierBuff : Buff
{
	public GenericModifierBuff(BuffModifiers modifiers, bool Permanent = false)
	{
		SetModifiers(modifiers);
		permanent = Permanent;
	}
}
