/*
 * Configures the RootInseminator rig, whose armature uses Front* bones instead of a
 * pelvis-and-spine chain. After the AnimationHelper defaults, only the two ranged IDs get new
 * clips, with runSpeedMultiplier raised first. The attach loop rebinds eight slots inside a
 * per-slot try.
 */
using UnityEngine;
using System;

public class RootInseminator : AnimationHelper {
    public override void SetAnimNames()
    {
            // This is assigned before base.SetAnimNames(), so 4f is already set while the base
            // method runs.
            runSpeedMultiplier = 4f;
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    case enAnimID.ranged_1:      SetAnim(value, "Attack_1", 0.6666667f); break;
                    case enAnimID.ranged_2:      SetAnim(value, "Attack_2", 0.5833333f); break;

                }
            }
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
                    case enAttach.origin: attachs[(int)attachid] = transform; break;
                    case enAttach.chest: attachs[(int)attachid] = armature.Find("Front0/Front2"); break;
                    // Both hands resolve to the same SpikeDown1 bone.
                    case enAttach.leftHand: attachs[(int)attachid] = armature.Find("Front0/Front2/Front3/Front4/SpikeDown1"); break;
                    case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Front0/Front2/Front3/Front4/SpikeDown1"); break;
                    // Both foot slots point at this component's own transform, since no foot bones
                    // are looked up.
                    case enAttach.leftFoot: attachs[(int)attachid] = transform; break;
                    case enAttach.rightFoot: attachs[(int)attachid] = transform; break;
                    case enAttach.head: attachs[(int)attachid] = armature.Find("Front0/Front2/Front3/Front4/SpikeUp1"); break;
                    case enAttach.weapon: attachs[(int)attachid] = armature.Find("Front0/Front2/Front3/Front4"); break;
                    // This default is a no-op. Slots not listed keep the base assignment.
                    default: break;
                }
            }
            catch
            {
                // The message does not include attachid, so it does not say which slot failed.
                Debug.Log("Error setting transforms for some Inseminator");
            }
        }
    }
}
