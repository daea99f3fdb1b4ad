/*
 * Remaps six animation IDs for the RootSoldier rig after the AnimationHelper defaults and does not
 * override attach setup. idle and spell_notarget both use the Dance clip. ranged_1 and
 * spell_targeted share Attack_Bowling.
 */
using UnityEngine;
using System;

public class RootSoldier : AnimationHelper {
    public override void SetAnimNames()
    {
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    case enAnimID.melee_1: SetAnim(value, "Attack_1", 0.5833333f); break;
                    case enAnimID.melee_2: SetAnim(value, "Attack_2", 0.6666667f); break;
                    // idle plays Dance with 0f.
                    case enAnimID.idle: SetAnim(value, "Dance", 0f); break;
                    case enAnimID.ranged_1: SetAnim(value, "Attack_Bowling", 0.5833333f); break;
                    case enAnimID.spell_targeted: SetAnim(value, "Attack_Bowling", 0.5833333f); break;
                    // spell_notarget uses the same Dance clip as idle but passes 1.3333334f.
                    case enAnimID.spell_notarget: SetAnim(value, "Dance", 1.3333334f); break;

                }
            }
        }
}
