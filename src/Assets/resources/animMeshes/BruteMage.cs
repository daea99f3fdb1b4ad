/*
 * Supplies the BruteMage rig's clip names and attach bones after the AnimationHelper defaults.
 * SetAnimNames leans on two cast clips, CastFront and CastUp, for most non-melee IDs.
 * SetAttachTransforms rebinds ten slots directly, with no try block. An exception while resolving
 * one slot therefore aborts the rest of the loop.
 */
using UnityEngine;
using System;

public class BruteMage : AnimationHelper
{
  public override void SetAnimNames()
    {
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    case enAnimID.melee_1:       SetAnim(value, "Attack_1", 0.7083333f); break;
                    case enAnimID.melee_2:       SetAnim(value, "Attack_2", 0.75f); break;
                    // CastFront serves melee_stab, melee_big, blink and spell_targeted. It uses
                    // 0.7083333f only for melee_big and 0.625f for the other three.
                    case enAnimID.melee_stab:       SetAnim(value, "CastFront", 0.625f); break;
                    case enAnimID.melee_big:     SetAnim(value, "CastFront", 0.7083333f); break;
                    case enAnimID.spin:          SetAnim(value, "Spin", 0.625f); break;
                    case enAnimID.blink:         SetAnim(value, "CastFront", 0.625f); break;
                    case enAnimID.spell_targeted:    SetAnim(value, "CastFront", 0.625f); break;
                    // spell_notarget is the only ID given CastUp, at 0.75f.
                    case enAnimID.spell_notarget:    SetAnim(value, "CastUp", 0.75f); break;
                    case enAnimID.idle:          SetAnim(value, "Stand", 0f); break;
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
            switch (attachid)
            {
                // origin is bound to this component's own transform, not to a bone under armature.
                case enAttach.origin: attachs[(int)attachid] = transform; break;
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("WristIK_L"); break;
                // rightHand and weapon both resolve WristIK_L/Attach, so the two slots share one
                // transform. leftHand is the WristIK_L bone itself.
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_L/Attach"); break;
                case enAttach.shoulderLeft: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/Attach"); break;
                case enAttach.shoulderRight: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/Attach"); break;
                case enAttach.leftFoot: attachs[(int)attachid] = armature.Find("FootIK_L"); break;
                case enAttach.rightFoot: attachs[(int)attachid] = armature.Find("FootIK_R"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_L/Attach"); break;

            }
        }
    }
}
