// Stand-in for the Unity engine: Bounds, an axis-aligned box (colliders' world bounds).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		Vector3 m_center;
		Vector3 m_extents;

		// The game only calls Contains; the rest serves the engine's physics.
		internal Bounds(Vector3 center, Vector3 size)
		{
			m_center = center;
			m_extents = size * 0.5f;
		}

		internal Vector3 center { get { return m_center; } set { m_center = value; } }
		internal Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
		internal Vector3 extents { get { return m_extents; } set { m_extents = value; } }
		internal Vector3 min { get { return m_center - m_extents; } }
		internal Vector3 max { get { return m_center + m_extents; } }

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		internal bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		// The point of the box nearest to the given point (the point itself when inside).
		internal Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y),
				Mathf.Clamp(point.z, lo.z, hi.z));
		}

		// Where the ray enters the box (0 when it starts inside); false when it misses.
		internal bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f, far = float.MaxValue;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo[i] || o > hi[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far) { distance = 0f; return false; }
			}
			distance = near;
			return true;
		}
	}
}
