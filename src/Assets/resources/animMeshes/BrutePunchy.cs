/*
 * Maps the BrutePunchy rig's attack IDs onto two punch clips and binds its attach bones, both
 * after the AnimationHelper defaults. Only the IDs and slots named in each switch are overwritten.
 * The attach loop has no try block, so an exception ends it early.
 */
using UnityEngine;
using System;

public class BrutePunchy : AnimationHelper 
{
 public override void SetAnimNames()
    {
            base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                // melee_1 and melee_big share Attack_Punch_Right at 0.75f. melee_2, melee_stab and
                // spell_targeted share Attack_Punch_Left at 0.5833333f.
                case enAnimID.melee_1:       SetAnim(value, "Attack_Punch_Right", 0.75f); break;
                case enAnimID.melee_2:       SetAnim(value, "Attack_Punch_Left", 0.5833333f); break;
                case enAnimID.melee_stab:       SetAnim(value, "Attack_Punch_Left", 0.5833333f); break;
                case enAnimID.melee_big:     SetAnim(value, "Attack_Punch_Right", 0.75f); break;
                case enAnimID.spin:          SetAnim(value, "Spin", 0.625f); break;
                case enAnimID.blink:         SetAnim(value, "Attack_1", 0.625f); break;
                case enAnimID.spell_targeted:    SetAnim(value, "Attack_Punch_Left", 0.5833333f); break;
                // spell_notarget plays Shout at 0.75f, the same value as the right punch.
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
            switch (attachid)
            {
                // origin points at this component's own transform rather than at a bone.
                case enAttach.origin: attachs[(int)attachid] = transform; break;
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("WristIK_L"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R"); break;
                case enAttach.leftFoot: attachs[(int)attachid] = armature.Find("FootIK_L"); break;
                case enAttach.rightFoot: attachs[(int)attachid] = armature.Find("FootIK_R"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                // weapon resolves to the same WristIK_R transform as rightHand.
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_R"); break;

            }
        }
    }

}
