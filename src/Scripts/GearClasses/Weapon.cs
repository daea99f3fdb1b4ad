/*
 * Weapon gear that adds a weapon type, an optional secondary Skill and a blocking mechanic. Awake
 * finds the Attach child, builds the block recharge timer and picks up the second enabled Skill
 * component. Equip registers that attach transform on the wielder and gives the secondary skill
 * its owner. StartBlock and EndBlock work as a pair: StartBlock adds a permanent block buff and,
 * when the recharge timer allows, a counterattack buff. EndBlock removes the block buff, and
 * UnEquip calls it so the buff does not outlive the weapon.
 */
using System;
using NsSkill;
using UnityEngine;

namespace NsGear
{
  public class Weapon : Gear
  {
    /// <summary>
    /// Weapon Types
    /// </summary>
    public enum enWeaponType { greatWeapon = 0, projectile, magic, smallWeapon }

    /// <summary>
    /// Weapon variables
    /// </summary>
    public enWeaponType gearType;
    public bool isMelee;

    #region Blocking Vars

    /// <summary>
    /// Block settings tuned in the Inspector, plus hidden runtime state: the active flag, the
    /// current buff and the timers.
    /// </summary>
    [Serializable]
    public struct BlockingVars
    {
      public bool blockingEnabled;
      public float window;
      public float recharge;
      public float damage;
      public float stunDuration;
      public float dmgReduction;
      public float moveSpeed;
      public SoundPrefab blockSound;
      public GameObject basicParticles;
      public GameObject superParticles;
      //private variables
      [HideInInspector] public bool active;
      /// <summary>
      /// The block buff currently applied, kept so that EndBlock removes that exact instance.
      /// </summary>
      [HideInInspector] public Buff buff;
      [HideInInspector] public float windowTimer;
      [HideInInspector] public Timer rechargeTimer;
    }
    public BlockingVars blocking;

    #endregion
    [HideInInspector]
    public Skill secondarySkill;

    public Weapon()
    {
      itemName = "Generic Weapon";

      gearSlot = enGearSlot.weapon;
    }

    protected override void Awake()
    {
      base.Awake();

      effectAttach = transform.Find("Attach");

      attachPoint = enAttach.rightHand;

      // The timer receives the recharge value as it stands when Awake runs, so later changes to
      // blocking.recharge do not reach it.
      blocking.rechargeTimer = new Timer(blocking.recharge, Timer.enTimerType.repeating, true, true);

      var skillcomps = GetComponents<Skill>();
      // Only the second Skill component becomes secondarySkill, and only if it is enabled; any
      // further Skill components are ignored.
      if (skillcomps.Length > 1 && skillcomps[1].enabled)
      {
        secondarySkill = skillcomps[1];
      }
    }

    #region Blocking functions

    public void StartBlock()
    {
      // The active guard stops repeated StartBlock calls from stacking block buffs.
      if (!blocking.blockingEnabled || blocking.active)
        return;
      blocking.active = true;
      
      Buff b = new Buff();
      b.blocking = true;
      b.permanent = true;
      b.particles = blocking.basicParticles;
      b.attachTransforms = new enAttach[] { enAttach.chest };
      // Movement speed goes in the first modifier slot and damage reduction in the fifth; every
      // other slot is 1.
      b.SetModifiers(new BuffModifiers(blocking.moveSpeed, 1, 1, 1, blocking.dmgReduction, 1, 1, 1));
      blocking.buff = b;
      owner.buffManager.AddBuff(b);

      if (blocking.rechargeTimer.Check) // Counter-spell buff if not used recently
      {
        // The counterattack lasts blocking.window and stuns only when stunDuration is above 0.
        var b2 = new CounterattackBuff(owner, 30, blocking.window, blocking.damage,
          blocking.stunDuration > 0, blocking.stunDuration, blocking.superParticles);
        b2.attachTransforms = new enAttach[] { enAttach.chest };
        owner.buffManager.AddBuff(b2);
      }
    }

    public void EndBlock()
    {
      if (!blocking.active)
        return;
      blocking.active = false;
      // Removes the exact buff stored by StartBlock, then clears the reference so a later EndBlock
      // call cannot remove it twice.
      if(blocking.buff != null) owner.buffManager.RemoveBuff(blocking.buff);
      blocking.buff = null;
    }

    public override void Equip(Entity equipper)
    {
      base.Equip(equipper);
      // The weapon's Attach child becomes the wielder's weapon attach point, but only if that
      // child exists.
      if (effectAttach) equipper.SetAttach(enAttach.weapon, effectAttach);

      if(secondarySkill)
        secondarySkill.owner = equipper;
    }

    public override void UnEquip()
    {
      base.UnEquip();
      // Runs after base UnEquip so that a block still active when the weapon is removed also loses
      // its buff.
      EndBlock();
    }

    #endregion

    public override string description
    {
      get
      {
        var desc = base.description;
        if (blocking.blockingEnabled)
        {
          // The blocking hint is added only when blocking is enabled for this weapon.
          desc += "\nCan be used to block attacks (shift).";
        }

        return desc;
      }
    }

  }
}
