/*
 * Overrides three animation IDs for the Miner rig after the AnimationHelper defaults. run plays
 * Walk, and both melee_1 and idle play Attack_1, all with 0f. This class does not override the
 * attach setup.
 */
using UnityEngine;
using System;

public class Miner : AnimationHelper
{
   public override void SetAnimNames()
    {
            base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                case enAnimID.run: SetAnim(value, "Walk", 0f); break;
                case enAnimID.melee_1: SetAnim(value, "Attack_1", 0f); break;
                // idle plays the same Attack_1 clip as melee_1.
                case enAnimID.idle: SetAnim(value, "Attack_1", 0f); break;
            }
        }
    }
	
}
