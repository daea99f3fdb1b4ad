/*
 * Gives this model its own clip names for the shared animation IDs, binds attach points to bones
 * under the armature, and picks the standing clip at play time from the owner's blocking state.
 * SetAnimNames and SetAttachTransforms each run the base version first and then overwrite only the
 * entries their switches list, so any ID not listed keeps what the base set.
 */
using UnityEngine;
using System;
public class DuskBlade : AnimationHelper {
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
				// melee_2 and ranged_1 both use Attack_3 and differ only in the float passed to
				// SetAnim.
				SetAnim(animID, "Attack_3", 0.50f);	break;
			case enAnimID.melee_stab:
				SetAnim(animID, "Attack_2", 0.5416667f);	break;
			case enAnimID.melee_big:
				SetAnim(animID, "Spell_Fellswipe", 0.7083333f);	break;
			case enAnimID.spin:
				SetAnim(animID, "Spell_Spin", 0f);	break;
			case enAnimID.blink:
				SetAnim(animID, "Spell_Blacktalon", 0.625f);	break;
			case enAnimID.dash:
				SetAnim(animID, "Midair", 0f);	break;
			case enAnimID.ranged_1:
				SetAnim(animID, "Attack_3", 0.33333334f);	break;
			case enAnimID.spell_targeted:
				SetAnim(animID, "Spell_Bleakfang", 0.625f);	break;
			case enAnimID.spell_notarget:
				SetAnim(animID, "Spell_Darksoul", 0.5833333f);	break;
			case enAnimID.shoot:
				SetAnim(animID, "Shoot", 0.625f);	break;
			}
		}
	}
	
	
	
	public override void SetAttachTransforms()
	{
		base.SetAttachTransforms();
		foreach (enAttach attach in Enum.GetValues(typeof(enAttach)))
		{
			// An exception while binding one attach point is logged, and the loop goes on to the
			// next enum value.
			try
			{
			switch (attach)
			{
			case enAttach.rightHand:
				attachs[(int)attach] = armature.Find("WristIK_R/AttachWeapon");	break;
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
			// Rewrites the stand entry on every stand request, just before base.Animate, so a
			// change in blocking shows the next time stand is played.
			SetAnim(anim, owner.buffManager.blocking ? "Block_2h" : "Stand", 0f);
			break;
		}
		base.Animate(anim, fadeTime, animSpeed, fromStart);
	}
}
