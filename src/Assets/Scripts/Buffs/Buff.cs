/*
 * Holds a buff's state and runs its lifecycle under a BuffManager. The manager sets owner, calls
 * Init when the buff goes on, and calls UpdateBuff every frame; it calls Reapply instead of adding
 * when an existing buff's ReapplyCheck returns false. UpdateBuff fires the ticks that are due in
 * game time and ends a timed buff with Remove and then EffectOnEnd. Calling Remove directly skips
 * EffectOnEnd. Particles are shown in Init and hidden in Remove.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timed (or permanent) effect held by the BuffManager of the entity that bears it (owner).
/// The caster is whoever put it there. Its mods multiply into BuffManager.GetMod.
/// </summary>
[Serializable]
public class Buff
{
	[HideInInspector] public Entity owner;
	protected Entity caster;
	[HideInInspector] public NsSkill.Skill skill;

	public GameObject particles;
	public enAttach[] attachTransforms;

	/// <summary>
	/// With 0 or less, or with permanent set, UpdateBuff never ends the buff on time.
	/// </summary>
	public float duration; // 0: until removed
	public bool permanent; // never runs out, and stays on death
	public float tickFreq;
	public bool hasEffectOnTick;
	public bool hasEffectOnReapply;
	public bool hasEffectOnDmgTaken;
	public bool hasEffectOnDmgDone;
	public bool canStack;
	public int stackMax = 1;
	public int stacks { get; private set; }

	public float[] mods;
	public bool immunity;
	public bool blocking;
	public bool stunned;

	public int buffId;
	public bool isShrineBuff;

	float startTime;
	float nextTick;
	bool ended;
	[NonSerialized] List<GameObject> particleObjects;

	public Buff()
	{
		// One multiplier per enBuffMod value, indexed by the enum's int, all set to 1 so a fresh
		// buff changes nothing in the manager's product.
		mods = new float[Enum.GetValues(typeof(enBuffMod)).Length];
		for (int i = 0; i < mods.Length; i++) mods[i] = 1;
	}

	public Buff(Entity caster) : this()
	{
		this.caster = caster;
	}

	public void SetModifiers(BuffModifiers modifiers)
	{
		if (modifiers == null) return;
		mods[(int)enBuffMod.speed] = modifiers.speed;
		mods[(int)enBuffMod.healthReg] = modifiers.healthReg;
		mods[(int)enBuffMod.manaReg] = modifiers.manaReg;
		mods[(int)enBuffMod.dmgDone] = modifiers.dmgDone;
		mods[(int)enBuffMod.dmgTaken] = modifiers.dmgTaken;
		mods[(int)enBuffMod.manaCost] = modifiers.manaCost;
		mods[(int)enBuffMod.castSpeed] = modifiers.castSpeed;
		mods[(int)enBuffMod.coolDownRate] = modifiers.coolDownRate;
	}

	public string ModifierDescription(string separator)
	{
		return ModifiersText(mods, separator, false);
	}

	internal static string ModifiersText(float[] modifiers, string separator, bool showAll)
	{
		List<string> lines = new List<string>();
		foreach (enBuffMod m in Enum.GetValues(typeof(enBuffMod)))
		{
			// A multiplier of 0.75 gives change -0.25, which is shown as "Move speed -25%"; 1.1 is
			// shown as "+10%".
			float change = modifiers[(int)m] - 1;
			// The check is exact, so only multipliers of exactly 1 are skipped.
			if (!showAll && change == 0) continue;
			lines.Add(string.Format("{0} {1}{2}%", ModName(m), change < 0 ? "-" : "+", Mathf.RoundToInt(Mathf.Abs(change) * 100)));
		}
		return string.Join(separator, lines.ToArray());
	}

	static string ModName(enBuffMod m)
	{
		switch (m)
		{
			case enBuffMod.speed: return "Move speed";
			case enBuffMod.dmgDone: return "Damage done";
			case enBuffMod.dmgTaken: return "Damage taken";
			case enBuffMod.manaCost: return "Mana cost";
			case enBuffMod.castSpeed: return "Cast speed";
			case enBuffMod.coolDownRate: return "Cooldown rate";
			case enBuffMod.manaReg: return "Mana regeneration";
			case enBuffMod.healthReg: return "Health regeneration";
		}
		return m.ToString();
	}

	public virtual string description
	{
		get { return ModifierDescription("\n"); }
	}

	/// <summary>Same kind of buff (and, if sameSkill, from the same skill).</summary>
	public bool BuffsAreSame(Buff other, bool sameSkill)
	{
		return other != null && other.GetType() == GetType() && (!sameSkill || other.skill == skill);
	}

	/// <summary>True: newBuff goes on beside this one. False: it is this buff applied again (stack or refresh).</summary>
	public virtual bool ReapplyCheck(Buff newBuff)
	{
		return true;
	}

	/// <summary>Called by the BuffManager once the buff is on its owner.</summary>
	public virtual void Init()
	{
		ended = false;
		stacks = 1;
		startTime = GameTime.time;
		// The first tick comes one tickFreq after the start, not at the moment the buff goes on.
		nextTick = startTime + tickFreq;
		ShowParticles();
	}

	public virtual void EffectOnDmgTaken(Hit hit) { }
	public virtual void EffectOnDmgDone(Hit hit) { }
	protected virtual void EffectOnTick() { }
	protected virtual void EffectOnReapply() { }
	protected virtual void EffectOnEnd() { }

	/// <summary>Takes the buff off its owner, before its time (no EffectOnEnd).</summary>
	public void Remove()
	{
		// The ended flag keeps a second call from touching the list or the particles again.
		if (ended) return;
		ended = true;
		if (owner) owner.buffManager.buffList.Remove(this);
		HideParticles();
	}

	internal Buff Copy()
	{
		// MemberwiseClone is shallow, so the mods array is cloned to keep copies from sharing it.
		// Clearing particleObjects keeps a copy from hiding the original's particles.
		Buff b = (Buff)MemberwiseClone();
		b.mods = (float[])mods.Clone();
		b.particleObjects = null;
		return b;
	}

	internal void Reapply(Buff newBuff)
	{
		if (canStack && stacks < stackMax) stacks++;
		// The buff keeps whichever is longer, the time it has left or the new buff's duration.
		// Example: duration 10 started at t=0 and reapplied at t=4 with 5 leaves 6, so it still
		// ends at 10; reapplied with 8 instead, it ends at 12.
		duration = Mathf.Max(startTime + duration - GameTime.time, newBuff.duration);
		startTime = GameTime.time;
		if (hasEffectOnReapply) EffectOnReapply();
	}

	internal void Refresh()
	{
		startTime = GameTime.time;
	}

	internal void UpdateBuff()
	{
		bool timed = !permanent && duration > 0;
		float endTime = startTime + duration;
		// The loop catches up on several ticks after a long frame. A timed buff only ticks while
		// nextTick is before its end. Example: tickFreq 1 and duration 3 give ticks at 1 and 2;
		// the tick due at 3 is left to the end.
		while (!ended && hasEffectOnTick && tickFreq > 0 && GameTime.time >= nextTick && (!timed || nextTick < endTime))
		{
			nextTick += tickFreq;
			EffectOnTick();
		}
		if (!ended && timed && GameTime.time >= endTime)
		{
			// Remove runs first, so the buff is off the owner's list before EffectOnEnd runs.
			Remove();
			EffectOnEnd();
		}
	}

	void ShowParticles()
	{
		if (!particles || !owner) return;
		particleObjects = new List<GameObject>();
		// Without attach points, a single effect is made at the owner's origin.
		foreach (enAttach a in attachTransforms ?? new enAttach[] { enAttach.origin })
			particleObjects.Add(Effect.Create(particles, owner.GetAttach(a), true, false));
	}

	void HideParticles()
	{
		if (particleObjects == null) return;
		foreach (GameObject p in particleObjects)
			if (p) ParticleManager.DestroyParticleObj(p);
		particleObjects = null;
	}
}
