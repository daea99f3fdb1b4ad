/*
 * Sets the Brute rig's clip names and attach bones after the AnimationHelper defaults have been
 * applied. SetAnimNames overwrites animation IDs case by case. SetAttachTransforms rebinds four
 * slots inside a per-iteration try, so an exception for one slot is logged and the loop moves on
 * to the next enum value.
 */
using UnityEngine;
using System;

public class Brute : AnimationHelper
{
  public override void SetAnimNames()
    {
            base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    case enAnimID.melee_1:       SetAnim(value, "Attack_1", 0.75f); break;
                    case enAnimID.melee_2:       SetAnim(value, "Attack_2", 0.75f); break;
                    // melee_left gets Attack_Left here, while the similarly named
                    // Attack_Punch_Left is used below for spell_targeted.
                    case enAnimID.melee_left:       SetAnim(value, "Attack_Left", 0.75f); break;
                    case enAnimID.melee_stab:       SetAnim(value, "Attack_Stab", 0.5416667f); break;
                    case enAnimID.melee_big:     SetAnim(value, "Attack_Big", 0.875f); break;
                    case enAnimID.spin:          SetAnim(value, "Spin", 0.625f); break;
                    // blink and ranged_1 both play Attack_1 at 0.625f, while melee_1 uses the same
                    // clip at 0.75f.
                    case enAnimID.blink:         SetAnim(value, "Attack_1", 0.625f); break;
                    case enAnimID.spell_targeted:    SetAnim(value, "Attack_Punch_Left", 0.5833333f); break;
                    case enAnimID.spell_notarget:    SetAnim(value, "Shout", 0.75f); break;
                    case enAnimID.idle:          SetAnim(value, "Stand_Idle", 0f); break;
                    case enAnimID.stunned:       SetAnim(value, "Stunned", 0f); break;
                    case enAnimID.ranged_1:      SetAnim(value, "Attack_1", 0.625f); break;

                }
            }
        }

    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        foreach (enAttach attachid in Enum.GetValues(typeof(enAttach)))
        {
            // The try wraps each iteration separately, so a failure affects only the slot being
            // processed.
            try
            {
                switch (attachid)
                {
                    case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R/Attach"); break;
                    case enAttach.shoulderLeft: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/Attach"); break;
                    case enAttach.shoulderRight: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/Attach"); break;
                    case enAttach.trinket: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/AttachTrinket"); break;

                }
            }
            catch
            {
                // This runs only when an exception is thrown. Transform.Find returns null for an
                // absent path without throwing, so a missing bone stores null in attachs and does
                // not reach this log.
                Debug.Log(this.ToString() + " was missing attach " + attachid.ToString());
            }
        }
    }
}
