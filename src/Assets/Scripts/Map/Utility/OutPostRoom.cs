/*
 * After base setup, spawns a vendor at vendorPosition, sets the icon and marks the room as an
 * outpost.
 */
using UnityEngine;

namespace NsMap
{
	public class OutPostRoom : Room
	{
		public Transform vendorPosition;
		public Vendor vendorPrefab;

		public override void Init ()
		{
			base.Init ();
			Instantiate (vendorPrefab, vendorPosition.position, vendorPosition.rotation);

			SetIcon ();
			roomType 							= enRoomType.outPost;
		}
	}
}
