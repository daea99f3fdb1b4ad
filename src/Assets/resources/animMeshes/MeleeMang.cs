/*
 * Leaves the AnimationHelper animation defaults almost untouched, changing only idle, and rebinds
 * seven MeleeMang attach slots. The hand slots use forward-kinematic wrist bones instead of the IK
 * wrist bones used by several other rigs. Any slot that throws falls back to this component's
 * transform.
 */
using UnityEngine;
using System;

public class MeleeMang : AnimationHelper {
    public override void SetAnimNames()
    {
        base.SetAnimNames();
        // A direct call replaces the enum loop because only one ID changes.
        SetAnim(enAnimID.idle, "Dance", 0f);
    }
    
    
    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        foreach (enAttach attachid in Enum.GetValues(typeof(enAttach)))
        {
            try
            {
                switch (attachid)
                {
                    case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                    // Both hands follow the full shoulder-to-wrist chain rather than a WristIK
                    // bone.
                    case enAttach.leftHand: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/ArmUp_L/ArmBot_L/Wrist_L"); break;
                    case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/ArmUp_R/ArmBot_R/Wrist_R"); break;
                    case enAttach.leftFoot: attachs[(int)attachid] = armature.Find("FootIK_L"); break;
                    case enAttach.rightFoot: attachs[(int)attachid] = armature.Find("FootIK_R"); break;
                    case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                    // Enum.GetValues returns values in ascending numeric order. This line copies
                    // the rightHand bone found earlier only if rightHand's value is lower than
                    // weapon's. Otherwise it copies whatever the base left in the rightHand slot.
                    case enAttach.weapon: attachs[(int)attachid] = attachs[(int)enAttach.rightHand]; break;

                }
            }
            catch
            {
                // On any exception, the slot being processed is pointed at this component's own
                // transform.
                attachs[(int)attachid] = transform;
            }
        }
    }
}
