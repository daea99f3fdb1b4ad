/*
 * Adapts the generic animation mapping to one rig: the base class fills every animation ID and
 * attach slot with defaults, then only selected entries are overwritten with this model's clip
 * names, effect times and bone paths. Run also plays 1.2 times faster.
 */
using UnityEngine;

public class BanditBasic : AnimationHelper
{
    public override void SetAnimNames()
    {
        base.SetAnimNames();

		runSpeedMultiplier = 1.2f;
		
        // IDs not listed keep the base mapping. Effect times are fractions evaluated in float,
        // e.g. 35 / 40f = 0.875 and 38 / 48f ≈ 0.79; entries given no time get 0.
        foreach(enAnimID anim in System.Enum.GetValues(typeof(enAnimID)))
        {
            switch(anim)
            {
                case enAnimID.melee_1:
                    SetAnim(anim, "Attack_2", 35 / 40f); break;
                case enAnimID.melee_2:
                    SetAnim(anim, "Attack_3", 38 / 48f); break;
                case enAnimID.melee_stab:
                    SetAnim(anim, "Attack_1", 25 / 40f); break;
                case enAnimID.melee_big:
                    SetAnim(anim, "Attack_3", 38 / 48f); break;
                case enAnimID.spin:
                    SetAnim(anim, "Attack_1", 25 / 40f); break;
                case enAnimID.blink:
                    SetAnim(anim, "Attack_1", 25 / 40f); break;
                case enAnimID.spell_targeted:
                    SetAnim(anim, "Attack_1", 25 / 40f); break;
                case enAnimID.spell_notarget:
                    SetAnim(anim, "Shout", 27 / 36f); break;
                case enAnimID.idle:
                    SetAnim(anim, "Stand_Idle"); break;
                case enAnimID.stunned:
                    SetAnim(anim, "Stunned"); break;
                case enAnimID.ranged_1:
                    SetAnim(anim, "Attack_1", 25f / 40f); break;
            }
        }
    }
    public override void SetAttachTransforms()
    {
        base.SetAttachTransforms();
        // Runs after the base pass, so these three slots replace the base values. If armature is
        // null, Find throws and the catch logs the slot name, which leaves the base value in
        // place.
        foreach (enAttach attach in System.Enum.GetValues(typeof(enAttach)))
        {
            try
            {
                switch (attach)
                {
                    case enAttach.rightHand:
                        attachs[(int)attach] = armature.Find("WristIK_R/Attach");
                        break;
                    case enAttach.trinket:
                        attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Attach");
                        break;
                    case enAttach.weapon:
                        attachs[(int)attach] = armature.Find("WristIK_R/Attach");
                        break;
                }
            }
            catch
            {
                Debug.Log("Failed to find attach for " + attach.ToString());
            }
        }
    }
}
