using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NsSkill;

/// <summary>
/// Holds the buffs of an entity: runs them out and ticks them in game time, and combines their effects.
/// </summary>
public class BuffManager : MonoBehaviour
{
	[NonSerialized] public List<Buff> buffList = new List<Buff>();

	Entity owner;

	public bool stunned { get { return buffList.Any(b => b.stunned); } }
	public bool immunity { get { return buffList.Any(b => b.immunity); } }
	public bool blocking { get { return buffList.Any(b => b.blocking); } }
	public float absorbAmount { get { return buffList.OfType<AbsorbBuff>().Sum(b => b.amount); } }

	void Awake()
	{
		owner = GetComponent<Entity>();
	}

	void Update()
	{
		foreach (Buff b in buffList.ToArray())
			b.UpdateBuff();
	}

	/// <summary>
	/// Puts a buff on this entity. copy: put on a copy of it, so that one buff (a skill's on-hit buff,
	/// a shrine's blessing) can be given many times; without it the buff itself goes on and can be removed by reference.
	/// </summary>
	public void AddBuff(Buff buff, bool copy = false)
	{
		if (copy) buff = buff.Copy();
		buff.owner = owner;

		Buff same = buffList.FirstOrDefault(b => !b.ReapplyCheck(buff));
		if (same != null)
		{
			same.Reapply(buff);
			return;
		}
		buffList.Add(buff);
		buff.Init();
	}

	public void RemoveBuff(Buff buff)
	{
		if (buffList.Contains(buff)) buff.Remove();
	}

	public void RemoveBuff<T>(Skill source) where T : Buff
	{
		foreach (T b in buffList.OfType<T>().Where(b => b.skill == source).ToArray())
			b.Remove();
	}

	public T GetBuff<T>(Skill source) where T : Buff
	{
		return buffList.OfType<T>().FirstOrDefault(b => b.skill == source);
	}

	public void RefreshBuff<T>(Skill source) where T : Buff
	{
		foreach (T b in buffList.OfType<T>().Where(b => b.skill == source))
			b.Refresh();
	}

	public void RemoveNonPermanentBuffs()
	{
		foreach (Buff b in buffList.Where(b => !b.permanent).ToArray())
			b.Remove();
	}

	public float GetMod(enBuffMod mod)
	{
		float m = 1;
		foreach (Buff b in buffList)
			m *= b.mods[(int)mod];
		return m;
	}

	/// <summary>The combined modifiers; showAll lists the unchanged ones too.</summary>
	public string GetModifierDescription(string separator, bool showAll)
	{
		float[] total = ((enBuffMod[])Enum.GetValues(typeof(enBuffMod))).Select(m => GetMod(m)).ToArray();
		return Buff.ModifiersText(total, separator, showAll);
	}

	/// <summary>Damage after the damage-taken modifier and the absorb shields, which are used up.</summary>
	public float ReducedDamage(float damage)
	{
		damage *= GetMod(enBuffMod.dmgTaken);
		foreach (AbsorbBuff a in buffList.OfType<AbsorbBuff>().ToArray())
		{
			if (damage <= 0) break;
			damage = a.Absorb(damage);
		}
		return damage;
	}

	/// <summary>Reactions to a hit taken from an attacker (not to damage over time, reactions or traps).</summary>
	public void TakeHit(Hit hit)
	{
		if (hit.attacker == null || hit.attackType == enAttackType.periodic || hit.attackType == enAttackType.reaction || hit.attackType == enAttackType.trap)
			return;

		if (blocking && !owner.TargetIsFriendly(hit.attacker))
		{
			hit.attacker.InterruptSkills();
			FloatingText.NonDamageText("Blocked!", owner.pos, 20, 0.5f, true, true, 2f);
		}

		foreach (Buff b in buffList.ToArray())
			if (b.hasEffectOnDmgTaken && buffList.Contains(b))
				b.EffectOnDmgTaken(hit);
	}

	public void OnAttack(Hit hit)
	{
		foreach (Buff b in buffList.ToArray())
			if (b.hasEffectOnDmgDone && buffList.Contains(b))
				b.EffectOnDmgDone(hit);
	}
}
