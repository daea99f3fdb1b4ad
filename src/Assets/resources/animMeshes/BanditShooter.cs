/*
 * Maps the BanditShooter rig's clips and attach bones over the AnimationHelper defaults. The base
 * calls come first, so these switch cases win. Many animation IDs are remapped, but only
 * rightHand, trinket and weapon are rebound among the attach slots. Every other slot stays as the
 * base set it.
 */
using UnityEngine;
using System;

public class BanditShooter : AnimationHelper 
{
 public override void SetAnimNames()
    {
        base.SetAnimNames();
        foreach (enAnimID value in Enum.GetValues(typeof(enAnimID)))
        {
            switch (value)
            {
                // Attack_1, Attack_3 and Spell_Darksoul each serve several IDs with matching third
                // arguments. Changing a clip for one ID needs its own case edited, because the
                // others will not follow.
                case enAnimID.melee_1:       SetAnim(value, "Attack_2", 0.875f); break;
                case enAnimID.melee_2:       SetAnim(value, "Attack_3", 0.7916667f); break;
                case enAnimID.melee_stab:       SetAnim(value, "Attack_1", 0.625f); break;
                case enAnimID.melee_big:     SetAnim(value, "Attack_3", 0.7916667f); break;
                case enAnimID.spin:          SetAnim(value, "Attack_1", 0.625f); break;
                case enAnimID.blink:         SetAnim(value, "Spell_Darksoul", 0.5833333f); break;
                case enAnimID.spell_targeted:    SetAnim(value, "Spell_Darksoul", 0.5833333f); break;
                case enAnimID.spell_notarget:    SetAnim(value, "Spell_Darksoul", 0.5833333f); break;
                // idle and stunned pass 0f, unlike the attack entries.
                case enAnimID.idle:          SetAnim(value, "Stand", 0f); break;
                case enAnimID.stunned:       SetAnim(value, "Stunned", 0f); break;
                case enAnimID.ranged_1:      SetAnim(value, "Attack_1", 0.625f); break;
                // shoot is given its own Shoot clip, while ranged_1 above reuses Attack_1 with the
                // same 0.625f.
                case enAnimID.shoot:         SetAnim(value, "Shoot", 0.625f); break;

            }
        }
    }

    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        // There is no try block here, so an exception during the loop, such as one from a null
        // armature, leaves the method and skips the remaining slots.
        foreach (enAttach attachid in Enum.GetValues(typeof(enAttach)))
        {
            switch (attachid)
            {
                // rightHand is found through the full shoulder-to-wrist chain, while weapon uses
                // WristIK_R/Attach. On this rig the two slots therefore resolve to different
                // transforms.
                case enAttach.rightHand: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/ArmUp_R/ArmBot_R/Wrist_R/Attach"); break;
                case enAttach.trinket: attachs[(int)attachid] = armature.Find("Pelvis/Spine0/Spine1/Attach"); break;
                case enAttach.weapon: attachs[(int)attachid] = armature.Find("WristIK_R/Attach"); break;

            }
        }
    }
}
