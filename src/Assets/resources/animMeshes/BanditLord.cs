/*
 * Gives the BanditLord rig its own clip names and attach bones on top of the AnimationHelper
 * defaults. Each override calls its base version first and then overwrites only the enum entries
 * named in its switch. Every animation ID or attach slot not listed keeps whatever the base
 * assigned.
 */
using UnityEngine;
using System;

public class BanditLord : AnimationHelper 
{
 public override void SetAnimNames()
    {
        // This is assigned before base.SetAnimNames() runs, so the value is already in place while
        // the base method executes.
        runSpeedMultiplier = 1.2f;
        base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                case enAnimID.melee_1:       SetAnim(value, "Attack_3", 0.6666667f); break;
                case enAnimID.melee_2:       SetAnim(value, "Attack_2", 0.5833333f); break;
                // Three IDs share Attack_2 with the same 0.5833333f. The mapping is per ID, so
                // editing one of these cases leaves the other two unchanged.
                case enAnimID.spell_targeted:    SetAnim(value, "Attack_2", 0.5833333f); break;
                case enAnimID.spell_notarget:    SetAnim(value, "Attack_2", 0.5833333f); break;
                case enAnimID.ranged_1:      SetAnim(value, "Shoot", 1.2083334f); break;       
           
            }
        }
    }

    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        foreach (enAttach attachid in Enum.GetValues(typeof(enAttach)))
        {
            switch (attachid)
            {
                // Transform.Find walks the slash-separated path below armature. If any step is
                // absent it returns null rather than throwing, so the slot then holds null.
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("WristIK_L"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R"); break;
                case enAttach.leftFoot: attachs[(int)attachid] = armature.Find("FootIK_L"); break;
                case enAttach.rightFoot: attachs[(int)attachid] = armature.Find("FootIK_R"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                case enAttach.trinket: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Attach"); break;
                // weapon and rightHand both resolve to WristIK_R, so the two slots hold the same
                // transform.
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_R"); break;

            }
        }
    }
}
