// Stand-in for the Unity engine: Plane, a normal and a distance from the origin.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		// True when the ray meets the plane in front of its origin; enter is the distance along the ray.
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
			if (Math.Abs(along) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = toPlane / along;
			return enter > 0f;
		}
	}
}
