/*
 * Sets the RootLord rig's clip names and attach bones after the AnimationHelper defaults. Several
 * IDs share clips. The attach loop rebinds six slots with no try block, so an exception stops it
 * early.
 */
using UnityEngine;
using System;

public class RootLord : AnimationHelper {
    public override void SetAnimNames()
    {
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    case enAnimID.melee_1:       SetAnim(value, "Attack_2", 0.875f); break;
                    case enAnimID.idle:          SetAnim(value, "Stand", 0f); break;
                    case enAnimID.ranged_1:      SetAnim(value, "Attack_1", 0.5833333f); break;
                    // stunned shares Channel_1 with channel below, both with 0f.
                    case enAnimID.stunned:       SetAnim(value, "Channel_1", 0f); break;
                    // spell_targeted reuses melee_1's Attack_2 at 0.875f.
                    case enAnimID.spell_targeted:    SetAnim(value, "Attack_2", 0.875f); break;
                    // Spell_1 uses 1.1666666f, the largest third argument in this file.
                    case enAnimID.spell_notarget:    SetAnim(value, "Spell_1", 1.1666666f); break;
                    case enAnimID.channel: SetAnim(value, "Channel_1", 0f); break;
                    // death is mapped to the clip named Leave rather than to a Death clip.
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
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("WristIK_L"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                // weapon and rightHand both resolve to WristIK_R.
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_R"); break;

            }
        }
    }
}
