/*
 * Sets the Priestess rig's clip names and attach bones after the AnimationHelper defaults. Most
 * attack and cast IDs share 0.9166667f. The attach slots mostly point at Attach children under the
 * spine and arm bones. Neither loop uses a try.
 */
using UnityEngine;
using System;

public class Priestess : AnimationHelper {
    public override void SetAnimNames()
    {
        base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                case enAnimID.melee_1: SetAnim(value, "Attack_1", 0.9166667f); break;
                case enAnimID.melee_2: SetAnim(value, "Attack_2", 0.9166667f); break;
                case enAnimID.idle: SetAnim(value, "Stand", 0f); break;
                case enAnimID.ranged_1: SetAnim(value, "Attack_1", 0.9166667f); break;
                // stunned uses Stand, the same clip as idle.
                case enAnimID.stunned: SetAnim(value, "Stand", 0f); break;
                case enAnimID.spell_targeted: SetAnim(value, "Cast_Front", 0.9166667f); break;
                case enAnimID.spell_notarget : SetAnim(value, "Cast_Up", 0.9166667f); break;
                // channel shares Cast_Up and 0.9166667f with spell_notarget.
                case enAnimID.channel: SetAnim(value, "Cast_Up", 0.9166667f); break;
                // death is mapped to Death with 0f.
                case enAnimID.death: SetAnim(value, "Death", 0f); break;
                // These three cases only break without calling SetAnim. This is the same as
                // leaving them out, so these IDs keep the base assignment.
                case enAnimID.melee_stab:
                    break;
                case enAnimID.melee_big:
                    break;
                case enAnimID.spin:
                    break;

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
                // chest uses Spine1/Attach rather than the Spine0 bone used by several other rigs.
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Attach"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/ArmUp_L/ArmBot_L/Attach"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/ArmUp_R/ArmBot_R/Attach"); break;
                // head resolves to the Neck bone, not to a Head child.
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Attach"); break;

            }
        }
    }
}
