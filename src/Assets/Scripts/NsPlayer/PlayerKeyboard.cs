/*
 * Turns keyboard input into a world-space move vector and a skill slot. Each axis is zeroed unless
 * a downward probe just ahead in that direction hits the Wall layer. SkillIndex returns 0..5 for
 * the first held skill button, or -1.
 */
using UnityEngine;
using NsPlayer;

namespace NsPlayer
{
	public static class PlayerKeyboard {
		
		//controls movement with arrow keys
		public static Vector3 MoveVector(Entity owner)
		{
			RaycastHit hit;
			Vector3 newVec = Vector3.zero;
			float horizAxis = 0;
			float vertAxis = 0;
			float safeDist = 0.8f;
			vertAxis = Input.GetAxis("Vertical");
			// The probe starts 1 unit above the owner and 0.8 along the sign of the axis, then
			// casts 5 units down. Mathf.Sign(0) is 1, so an idle axis still probes forward, but
			// its value stays 0.
			if(!Physics.Raycast(owner.pos+Vector3.up+safeDist*new Vector3(0,0,Mathf.Sign(vertAxis)), Vector3.down, out hit, 5f, LayerMask.GetMask("Wall")))
				vertAxis = 0;
			horizAxis = Input.GetAxis("Horizontal");
			if(!Physics.Raycast(owner.pos+Vector3.up+safeDist*new Vector3(Mathf.Sign(horizAxis),0,0), Vector3.down, out hit, 5f, LayerMask.GetMask("Wall")))
				horizAxis = 0;
			
			newVec.x = horizAxis;
			newVec.z = vertAxis;
			return newVec;
		}
		public static int SkillIndex()
		{
			string[] keys = new string[] {"Skill1","Skill2","Skill3","Skill4","Skill5","Skill6"};
			for(int i = 0; i < keys.Length; i++)
			{
				if(Input.GetButton(keys[i]))
					return i;
			}
			return -1;
		}
	}
}
