/*
 * While the left button is held, gives a flat vector from the owner to the point where the cursor
 * ray meets the y = 0 plane. The vector is not normalized: its length is that distance.
 */
using UnityEngine;
using NsPlayer;

namespace NsPlayer
{
	public static class PlayerMouseControl {

		//mouse position moveVector
		public static Vector3 MoveVector(Entity owner)
		{
			RaycastHit hit;
			Vector3 newVec = Vector3.zero;
			float safeDist = 0.8f;

			if(Input.GetKey(KeyCode.Mouse0)) //hold left click to move
			{
				Vector3 mousePoint = MousePosition();
				newVec = mousePoint - owner.pos;
				newVec.y = 0;
				// Zeroed if the first hit in that direction is tagged WallTile and closer than
				// 0.8, or if the target is within 1.5. For example, an owner at the origin and the
				// cursor at (1,0,1) give a length of 1.41, so there is no movement.
				if(Physics.Raycast(owner.pos, newVec, out hit))
				{
					if(hit.transform.tag == "WallTile" && hit.distance < safeDist)
					{
						newVec = Vector3.zero;
					}
				}
				if(newVec.magnitude < 1.5)
				{
					newVec = Vector3.zero;
				}
			}
			return newVec;
		}
		public static Vector3 MousePosition()
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Plane groundPlane = new Plane (Vector3.up, Vector3.zero);
			float rayDistance;
			if(groundPlane.Raycast(ray, out rayDistance))
			{
				return ray.GetPoint(rayDistance);
			}
			// A ray that is parallel to the ground plane or points away from it yields the world
			// origin.
			return Vector3.zero;
		}
	}
}
