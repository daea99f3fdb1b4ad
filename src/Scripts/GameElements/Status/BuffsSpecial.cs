/*
 * Two buffs tied to a skill. SkillEffectOnBuff calls the skill's buff effect on tick, reapply and
 * end. On damage dealt or taken, it calls either that effect or a hit-based one, and it removes
 * itself when the skill is gone, or after one effect if configured to. SkillStacksBuff stacks up
 * to a set maximum, and its ReapplyCheck returns the inverse of BuffsAreSame(newBuff, true).
 */
using UnityEngine;

[System.Serializable]
public class SkillEffectOnBuff: Buff
{
	protected bool hasEffectOnHit;
	protected bool removeAfterEffect;
	
	public SkillEffectOnBuff(Entity caster, NsSkill.Skill sk, float dur, GameObject bufParticles = null, bool RemoveAfterEffect = false, bool EffectOnHit = false) : base(caster)
	{
		particles = bufParticles;
		skill = sk;
		duration = dur;
		
		hasEffectOnHit = EffectOnHit;
		removeAfterEffect = RemoveAfterEffect;
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	public override void EffectOnDmgTaken(Hit hit)
	{
		if (hasEffectOnHit) EffectOnHit(hit);
		else Effect();
	}
	
	public override void EffectOnDmgDone(Hit hit)
	{
		if (hasEffectOnHit) EffectOnHit(hit);
		else Effect();
	}
	
	void EffectOnHit(Hit hit)
	{
		if (!skill){
			Remove();
			return;
		}
		skill.EffectFromHit(hit);
		// With removeAfterEffect set, the first trigger applies the skill effect and then removes
		// the buff.
		if (removeAfterEffect) Remove();
	}

	protected override void EffectOnEnd()
	{
		Effect();
	}
	
	protected override void EffectOnTick()
	{
		Effect();
	}
	
	protected override void EffectOnReapply()
	{
		Effect();
	}
	
	void Effect()
	{
		if (!skill){
			Remove();
			return;
		}
		skill.EffectFromBuff();
		if (removeAfterEffect) Remove();
	}
	
	public override string description
	{ get {
		return skill.skillName + " - ticking effect.";
	}}
}

[System.Serializable]
public class SkillStacksBuff: Buff
{	
	public SkillStacksBuff(Entity caster, NsSkill.Skill sk, float dur, int StackMax, GameObject bufParticles = null, enAttach Attach = enAttach.origin) : base(caster)
	{
		particles = bufParticles;
		skill = sk;
		stackMax = StackMax;
		canStack = true;
		duration = dur;
		attachTransforms = new enAttach[]{ Attach };
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	public override bool ReapplyCheck(Buff newBuff)
	{
		return !BuffsAreSame(newBuff, true);
	}
	
	public override string description
	{ get {
		return string.Format("{0} - {1} stacks.",
			skill.skillName,
			stacks);
	}}
}
