// Stand-in for the Unity engine: Ray, an origin and a unit direction.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Ray
	{
		// Not read by the game; the camera makes rays and the planes and physics read them.
		internal Vector3 origin;
		internal Vector3 direction;

		internal Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}
}
