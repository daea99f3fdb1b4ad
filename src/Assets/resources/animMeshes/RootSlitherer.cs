/*
 * Sets up the RootSlitherer rig, whose armature uses Front* and IK bones. Seven animation IDs are
 * remapped onto two clips after the AnimationHelper defaults. Eight attach slots are rebound with
 * no try block.
 */
using UnityEngine;
using System;

public class RootSlitherer : AnimationHelper
{
  public override void SetAnimNames()
    {
            base.SetAnimNames();
            foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
            {
                switch (value)
                {
                    // Each clip always comes with the same third argument: Attack_2 with 0.625f
                    // and Attack_1 with 0.5416667f.
                    case enAnimID.melee_1: SetAnim(value, "Attack_2", 0.625f); break;
                    case enAnimID.melee_stab: SetAnim(value, "Attack_2", 0.625f); break;
                    case enAnimID.melee_2: SetAnim(value, "Attack_1", 0.5416667f); break;
                    case enAnimID.spell_notarget: SetAnim(value, "Attack_1", 0.5416667f); break;
                    case enAnimID.spell_targeted: SetAnim(value, "Attack_2", 0.625f); break;
                    case enAnimID.ranged_1: SetAnim(value, "Attack_2", 0.625f); break;
                    case enAnimID.ranged_2: SetAnim(value, "Attack_1", 0.5416667f); break;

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
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Front0/Front_IK"); break;
                // Both hands resolve to the same Front4 bone.
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("Front0/Front_IK/Front4"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Front0/Front_IK/Front4"); break;
                // The foot slots point at this component's own transform.
                case enAttach.leftFoot: attachs[(int)attachid] = transform; break;
                case enAttach.rightFoot: attachs[(int)attachid] = transform; break;
                // head and weapon both resolve to Head_IK, a direct child of armature.
                case enAttach.head: attachs[(int)attachid] = armature.Find("Head_IK"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("Head_IK"); break;

            }
        }
    }
}
