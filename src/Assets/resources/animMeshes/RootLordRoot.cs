/*
 * Sets up the RootLordRoot rig, whose armature uses Base/Bone_* and IK_top bones. After the
 * AnimationHelper defaults, it overwrites four animation IDs and six attach slots. Four of those
 * slots resolve to the same IK_top bone.
 */
using UnityEngine;
using System;

public class RootLordRoot : AnimationHelper {
    public override void SetAnimNames()
    {
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    // run is mapped to Stand, the same clip as idle.
                    case enAnimID.run: SetAnim(value, "Stand", 0f); break;
                    case enAnimID.melee_1: SetAnim(value, "Attack_1", 0.9583333f); break;
                    case enAnimID.idle: SetAnim(value, "Stand", 0f); break;
                    // death plays the clip named Leave, as in RootLord.
                    case enAnimID.death: SetAnim(value, "Leave", 0f); break;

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
                case enAttach.origin: attachs[(int)attachid] = transform; break;
                // chest is the deepest bone in the Base chain shown here.
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Base/Bone_001/Bone_002/Bone_003"); break;
                // leftHand, rightHand, head and weapon all resolve to Base/IK_top, so the four
                // slots share one transform.
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("Base/IK_top"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Base/IK_top"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Base/IK_top"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("Base/IK_top"); break;

            }
        }
    }
}
