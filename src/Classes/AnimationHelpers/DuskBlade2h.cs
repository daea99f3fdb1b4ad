/*
 * Maps the shared animation IDs to this two-handed model's clips, binds attach points to armature
 * bones, and picks the stand and run clips at play time from the owner's blocking state. Unlike
 * the one-handed set, it also maps death, stand, stunned and idle, and its right-hand point
 * follows the full arm chain down to the wrist instead of an IK wrist bone.
 */
using UnityEngine;
using System;
public class DuskBlade2h : AnimationHelper {
	public DuskBlade2h() {
	}
	public override void SetAnimNames()
	{
		base.SetAnimNames();
		foreach (enAnimID animID in Enum.GetValues(typeof(enAnimID)))
		{
			switch (animID)
			{
			case enAnimID.melee_1:
				SetAnim(animID, "2h_Attack_1", 0.625f);	break;
			case enAnimID.melee_2:
				SetAnim(animID, "2h_Attack_2", 0.5833333f);	break;
			case enAnimID.melee_stab:
				SetAnim(animID, "2h_Attack_Stab", 0.5416667f);	break;
			case enAnimID.melee_big:
				SetAnim(animID, "2h_Attack_Big", 0.7083333f);	break;
			case enAnimID.spin:
				SetAnim(animID, "Spell_Spin", 0f);	break;
			case enAnimID.blink:
				// blink reuses the stab clip with a later float: 0.625 here against 0.5416667 for
				// melee_stab.
				SetAnim(animID, "2h_Attack_Stab", 0.625f);	break;
			case enAnimID.dash:
				SetAnim(animID, "2h_Dash", 0f);	break;
			case enAnimID.death:
				SetAnim(animID, "2h_Death", 0f);	break;
			case enAnimID.ranged_1:
				SetAnim(animID, "2h_Attack_1", 0.625f);	break;
			case enAnimID.spell_targeted:
				SetAnim(animID, "Spell_Bleakfang_2h", 0.625f);	break;
			case enAnimID.spell_notarget:
				SetAnim(animID, "Spell_Darksoul_2h", 0.5833333f);	break;
			case enAnimID.shoot:
				SetAnim(animID, "Shoot_2h", 0.625f);	break;
			case enAnimID.stand:
				// Only a starting value, because Animate replaces the stand entry on every stand
				// request.
				SetAnim(animID, "Stand_2h", 0f);	break;
			case enAnimID.stunned:
				SetAnim(animID, "Stand_2h", 0f);	break;
			case enAnimID.idle:
				SetAnim(animID, "Stand_idle_new", 0f);	break;

			}
		}
	}
	
	
	
	public override void SetAttachTransforms()
	{
		base.SetAttachTransforms();
		foreach (enAttach attach in Enum.GetValues(typeof(enAttach)))
		{
			// A failing binding is logged by name, and the remaining attach points are still
			// processed.
			try{
			switch (attach)
			{
			case enAttach.rightHand:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/ArmUp_R/ArmBot_R/Wrist_R/AttachWeapon");	break;
			case enAttach.shoulderRight:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_R/AttachShoulder");	break;
			case enAttach.shoulderLeft:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/Spine2/Shoulder_L/AttachShoulder");	break;
			case enAttach.trinket:
				attachs[(int)attach] = armature.Find("Pelvis/Spine0/Spine1/AttachTrinket");	break;
			}
			}catch{Debug.Log(attach.ToString() + " - attach error!");}
		}
	}
	public override void Animate(enAnimID anim, float fadeTime,	float animSpeed		,bool fromStart)
	{
		switch(anim)
		{
		case enAnimID.stand:
			SetAnim(anim, owner.buffManager.blocking ? "Stand_2h_Block" : "Stand_2h", 0f);
			break;
		case enAnimID.run:
			// run is not in SetAnimNames here, so until the first run request its entry is
			// whatever the base set.
			SetAnim(anim, owner.buffManager.blocking ? "2h_Run_Block" : "2h_Run1", 0f);
			break;
		}
		base.Animate(anim, fadeTime, animSpeed, fromStart);
	}
}
