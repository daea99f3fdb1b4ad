/*
 * Maps most combat IDs onto the single Attack_1 clip and binds hand, head, chest and weapon points
 * for this model. It has no fallback, so a path that Find cannot resolve leaves that slot null.
 */
using UnityEngine;
using System;
public class VigilantePaladin : AnimationHelper {

	public override void SetAnimNames()
	{
		base.SetAnimNames();
		foreach (enAnimID animID in Enum.GetValues(typeof(enAnimID)))
		{
			switch (animID)
			{
				case enAnimID.melee_1:
					// The melee IDs and spin use 0.8333333 with Attack_1, while blink and
					// spell_targeted use 0.625 with the same clip.
					SetAnim(animID, "Attack_1", 0.8333333f);	break;
				case enAnimID.melee_2:
					SetAnim(animID, "Attack_1", 0.8333333f);	break;
				case enAnimID.melee_stab:
					SetAnim(animID, "Attack_1", 0.8333333f);	break;
				case enAnimID.melee_big:
					SetAnim(animID, "Attack_1", 0.8333333f);	break;
				case enAnimID.spin:
					SetAnim(animID, "Attack_1", 0.8333333f);	break;
				case enAnimID.blink:
					SetAnim(animID, "Attack_1", 0.625f);	break;
				case enAnimID.spell_targeted:
					SetAnim(animID, "Attack_1", 0.625f);	break;
				case enAnimID.spell_notarget:
					SetAnim(animID, "Shout", 0.75f);	break;
				case enAnimID.stunned:
					SetAnim(animID, "Stunned", 0f);	break;
				case enAnimID.ranged_1:
					SetAnim(animID, "Shoot", 0.875f);	break;
				case enAnimID.channel:
					SetAnim(animID, "Channel", 0f);	break;
			}
		}
	}
	public override void SetAttachTransforms()
	{
		base.SetAttachTransforms();
		foreach (enAttach attach in Enum.GetValues(typeof(enAttach)))
		{
			switch (attach)
			{
				case enAttach.chest:
					attachs[(int)attach] = armature.Find("Pelvis/Spine0");
					break;
				case enAttach.leftHand:
					// Both hands bind to IK wrist bones directly under the armature, not to bones
					// in the spine chain.
					attachs[(int)attach] = armature.Find("WristIK_L");
					break;
				case enAttach.rightHand:
					attachs[(int)attach] = armature.Find("WristIK_R");
					break;
				case enAttach.head:
					attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Neck/Head");
					break;
				case enAttach.weapon:
					attachs[(int)attach] = armature.Find("WristIK_R/Attach");
					break;
			}
		}
	}
}
