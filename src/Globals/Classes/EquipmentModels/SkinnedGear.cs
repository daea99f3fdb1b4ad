/*
 * Shows or hides skinned equipment pieces on an entity and, when a piece is shown, rebinds its
 * mesh to the entity's skeleton by bone name. SkinnedGear.Activate toggles renderers and hands off
 * to SkinnedMeshReTarget.CopySkin, and ActivateOthers calls Activate on each equipped gear under
 * the entity that shares a body slot with this one.
 */
namespace NsModel
{
	using UnityEngine;
	using System.Linq;
	
	public class SkinnedGear : MonoBehaviour {
		public Slots slots;
		
		[System.Serializable]
		public struct Slots {
			public bool UpperBody;
			public bool LowerBody;
			public bool Hands;
			public bool Feet;
			public bool Head;
			public bool Hair;
		}

		public string[] boneNames;

		public bool equipped;
		
		public void Activate (Entity e, bool yes)
		{
			// The root object must carry a SkinnedMeshRenderer, even though the loop toggles every
			// renderer under it.
			if (!e || !e.animHelp.allowSkinnedGearParts || !GetComponent<SkinnedMeshRenderer>()) return;

			foreach(SkinnedMeshRenderer skin in GetComponentsInChildren<SkinnedMeshRenderer>())
				skin.enabled = yes;

			if (yes && e.animHelp.skinnedMeshCopyTarget)
			{
				var retarget = gameObject.AddComponentIfMissing<SkinnedMeshReTarget>();
				retarget.copyable = e.animHelp.skinnedMeshCopyTarget;
				retarget.CopySkin(this);
			}
		}
		
		public void ActivateOthers (Entity e, bool yes)
		{
			if (!e) return;
			foreach(var skin in e.GetComponentsInChildren<SkinnedGear>())
			{
				if (!skin.equipped) continue;
				// True when any slot is set on both pieces. For example, this gear on UpperBody
				// and Hands matches one on Hands only. This gear also matches itself if it is
				// under e and equipped.
				bool override_ =  (slots.UpperBody && skin.slots.UpperBody
								|| slots.LowerBody && skin.slots.LowerBody
								|| slots.Hands && skin.slots.Hands
								|| slots.Feet && skin.slots.Feet
								|| slots.Head && skin.slots.Head
								|| slots.Hair && skin.slots.Hair
				);
				if (override_) skin.Activate(e, yes);
			}
		}
	}

	[RequireComponent(typeof(SkinnedMeshRenderer))]
	public class SkinnedMeshReTarget : MonoBehaviour
	{
		public SkinnedMeshRenderer copyable;
		private SkinnedMeshRenderer ownSkin;
		public void CopySkin (SkinnedGear skinnedGear)
		{
			if (!copyable)
			{
				Debug.Log("Copyable not defined for skinnedMeshRetarget! Can't do the thing..");
				return;
			}

			ownSkin = GetComponent<SkinnedMeshRenderer>();
			// Already bound to the target root, so a repeat call returns without work.
			if (!ownSkin || ownSkin.rootBone == copyable.rootBone) return;

			// Stored names win; otherwise the current bone names are used, with missing bones as
			// empty strings.
			var boneNames =
				skinnedGear && skinnedGear.boneNames.Length > 0 ? skinnedGear.boneNames : ownSkin.bones.Select(b => b ? b.name : string.Empty).ToArray();
			

			Transform[] transf = new Transform[ownSkin.bones.Length];
			for (int i = 0; i < boneNames.Length; i++)
			{
				string boneName = boneNames[i];
				if (boneName != string.Empty)
					foreach (var ct in copyable.bones) {
						if (boneName == ct.name)
						{
							transf[i] = ct; break;
						}
					} 
				// Empty or unmatched names bind to the target's root bone, so each index the loop
				// reaches ends non-null.
				if (!transf[i]) transf[i] = copyable.rootBone;
			}
			ownSkin.bones = transf;
			ownSkin.rootBone = copyable.rootBone;
		}
	}

}
