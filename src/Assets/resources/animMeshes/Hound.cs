/*
 * Configures the Hound rig's clips and attach bones over the AnimationHelper defaults. It raises
 * runSpeedMultiplier before the base call, then reuses a few clips for most attack and spell IDs.
 * The attach loop rebinds six slots without a try, so an exception there ends the loop.
 */
using UnityEngine;
using System;

public class Hound : AnimationHelper {
    public override void SetAnimNames()
    {
        // This is set before base.SetAnimNames(), so 2f is already in place while the base method
        // runs.
        runSpeedMultiplier = 2f;
        base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                // run is mapped to the clip named Walk with 0f, so running plays this rig's walk
                // clip.
                case enAnimID.run: SetAnim(value, "Walk", 0f); break;
                case enAnimID.melee_1: SetAnim(value, "Attack_1", 0.5833333f); break;
                case enAnimID.melee_2: SetAnim(value, "Attack_2", 0.5833333f); break;
                case enAnimID.melee_stab: SetAnim(value, "Attack_1", 0.5833333f); break;
                case enAnimID.melee_big: SetAnim(value, "Attack_2", 0.5833333f); break;
                // Attack_1 and Attack_2 cover all melee IDs and spin at 0.5833333f. blink uses
                // Attack_1 at 0.625f instead.
                case enAnimID.spin: SetAnim(value, "Attack_1", 0.5833333f); break;
                case enAnimID.blink: SetAnim(value, "Attack_1", 0.625f); break;
                // dash is remapped only for this rig among these files, to Midair at 0.8333333f.
                case enAnimID.dash: SetAnim(value, "Midair", 0.8333333f); break;
                case enAnimID.spell_targeted: SetAnim(value, "Attack_1", 0.5833333f); break;
                case enAnimID.spell_notarget: SetAnim(value, "Shout", 0.7083333f); break;
                case enAnimID.ranged_1: SetAnim(value, "Attack_1", 0.5833333f); break;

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
                case enAttach.chest: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                case enAttach.leftHand: attachs[(int)attachid] = armature.Find("WristIK_L"); break;
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("WristIK_R"); break;
                case enAttach.head: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head"); break;
                // trinket resolves to Pelvis/Spine0, the same transform as chest.
                case enAttach.trinket: attachs[(int)attachid] = armature.Find("Pelvis/Spine0"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_R"); break;

            }
        }
    }
}
