/*
 * Maps shared animation IDs to this model's clips and binds attach points under the armature,
 * falling back to the object's own transform for any slot left empty. melee_2 and melee_big share
 * one clip and float, and the right hand and weapon points sit on the IK wrist and its Attach
 * child.
 */
using UnityEngine;
using System;

public class Shaper : AnimationHelper {
	public override void SetAnimNames()
	{
		base.SetAnimNames();
		foreach (enAnimID animID in Enum.GetValues(typeof(enAnimID)))
		{
			switch (animID)
			{
				case enAnimID.melee_1:
					SetAnim(animID, "Attack_1", 0.50f);	break;
				case enAnimID.melee_2:
					SetAnim(animID, "Attack_2", 0.4583333f);	break;
				case enAnimID.melee_big:
					SetAnim(animID, "Attack_2", 0.4583333f);	break;
				case enAnimID.spell_targeted:
					SetAnim(animID, "Spell_Bash", 0.5833333f);	break;
				case enAnimID.melee_stab:
					SetAnim(animID, "Spell_Slurp", 0.625f);	break;
				case enAnimID.idle:
					SetAnim(animID, "Stand_Idle", 0f);	break;
				case enAnimID.ranged_1:
					SetAnim(animID, "Shoot", 0.7916667f);	break;
				case enAnimID.dash:
					SetAnim(animID, "Spell_Lunge", 0f);	break;
				case enAnimID.spell_notarget:
					SetAnim(animID, "Spell_Break", 0.625f);	break;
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
//SET LEFT HAND ATTACH TO ARMATURE/PELVIS/SPINE0/SPINE1/SPINE2/SHOULDER_L/ARMUP_L/ARMBOT_L LBOT/ATTACH
			case enAttach.leftHand:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/ArmUp_L/ArmBot_L/Attach");
				break;
			case enAttach.rightHand:
				attachs[(int)attach] = armature.Find("IK_Mover/WristIK_R");
				break;
			case enAttach.weapon:
				attachs[(int)attach] = armature.Find("IK_Mover/WristIK_R/Attach");
				break;
			case enAttach.shoulderRight:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/AttachShoulder");
				break;
			case enAttach.shoulderLeft:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/AttachShoulder");
				break;
			case enAttach.trinket:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/AttachTrinket");
				break;
			}
			
			// Runs for every enum value, including those with no case and those whose Find
			// returned null, so every slot indexed by an enAttach value ends non-null.
			if (attachs[(int)attach] == null)
			{
				attachs[(int)attach] = transform;
			}
		}
	}
}
