/*
 * Sets the JaffaBasic rig's attach bones and clip names after the AnimationHelper defaults. The
 * attach override comes first in the file, but each method is a separate override, so their order
 * in the source has no effect. Attach lookups are wrapped per slot and logged on exception.
 */
using UnityEngine;
using System;

public class JaffaBasic : AnimationHelper
{
    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        foreach (enAttach attachid in Enum.GetValues(typeof(enAttach)))
        {
            try
            {
                switch (attachid)
                {
                    // origin is this component's own transform.
                    case enAttach.origin: attachs[(int)attachid] = transform; break;
                    case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R/Attach"); break;
                    case enAttach.shoulderRight: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/AttachShoulder"); break;
                    case enAttach.shoulderLeft: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/AttachShoulder"); break;
                    case enAttach.trinket: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Attach"); break;
                }
            }
            catch
            {
                // This logs only when an exception is thrown. A path that Transform.Find cannot
                // resolve returns null, stores null in attachs, and does not reach this log.
                Debug.Log(attachid.ToString() + " - attach error!");
            }
        }

    }

    public override void SetAnimNames()
    {
        base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                case enAnimID.melee_1: SetAnim(value, "Attack_2", 0.875f); break;
                case enAnimID.melee_2: SetAnim(value, "Attack_3", 0.7916667f); break;
                case enAnimID.melee_stab: SetAnim(value, "Attack_1", 0.5833333f); break;
                case enAnimID.blink: SetAnim(value, "Attack_1", 0.5833333f); break;
                // spell_targeted and ranged_1 share CastFront at 0.5416667f. spell_notarget uses
                // CastUp at the same value.
                case enAnimID.spell_targeted: SetAnim(value, "CastFront", 0.5416667f); break;
                case enAnimID.spell_notarget: SetAnim(value, "CastUp", 0.5416667f); break;
                // channel is given ChannelUp with 0f.
                case enAnimID.channel: SetAnim(value, "ChannelUp", 0f); break;
                case enAnimID.idle: SetAnim(value, "Stand_Idle", 0f); break;
                case enAnimID.stunned: SetAnim(value, "Stunned", 0f); break;
                case enAnimID.ranged_1: SetAnim(value, "CastFront", 0.5416667f); break;

            }
        }
    }
}
