/*
 * Stacking buff whose strength grows with its stack count; the enBuffMod enum declared here is the
 * index into the buff's mods array. It has duration 5, stacks up to 5 and responds to
 * reapplication: Init and each reapply show the stack count as floating text and then recompute
 * the modifiers.
 */
using UnityEngine;

public enum enBuffMod {dmgDone, manaCost, dmgTaken, speed, castSpeed, coolDownRate, manaReg, healthReg};

public class ResidualAether : Buff
{
    int stance;

    public ResidualAether(int stanceIndex)
    {
        hasEffectOnReapply = true;
        stackMax = 5;
        canStack = true;
        stance = stanceIndex;
        duration = 5;
    }

    public override void Init()
    {
        base.Init();
        FloatingText.NonDamageText("RA - " + stacks.ToString(), owner.pos, 20, 1, true, true, 2.0f);
        UpdateModifiers();
    }
    public override bool ReapplyCheck(Buff newBuff)
    {
        return !BuffsAreSame(newBuff, true);
    }
    protected override void EffectOnReapply()
    {
        FloatingText.NonDamageText("RA - " + stacks.ToString(), owner.pos, 20, 1, true, true, 2.0f);
        UpdateModifiers();
    }
    void UpdateModifiers()
    {
        // Recomputed from the stack count each time, e.g. 3 stacks give dmgDone 1.3, manaCost 1.6
        // and, in stance 2 only, dmgTaken 0.7; the other modifiers are not changed.
        foreach(enBuffMod v in System.Enum.GetValues(typeof(enBuffMod)))
        {
            switch(v)
            {
                case enBuffMod.dmgDone:
                    mods[(int)v] = 1 + (stacks * 0.1f);
                    break;
                case enBuffMod.manaCost:
                    mods[(int)v] = 1 + (stacks * 0.2f);
                    break;
                case enBuffMod.dmgTaken:
                    if (stance == 2)
                    {
                        mods[(int)v] = 1 - (stacks * 0.1f);
                    }
                    break;
            }
        }
    }
}
