// Stand-in for the Unity engine: Vector2, a 2D point or direction.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		// A vector too short to have a direction normalizes to zero, as in Unity.
		public Vector2 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? new Vector2(x / m, y / m) : new Vector2(0f, 0f);
			}
		}

		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		// == allows a tiny difference, as Unity's does; Equals is exact.
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y;
			return dx * dx + dy * dy < 1e-10f;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object other)
		{
			return other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		}

		/// <summary>
		/// Hash values differ from Unity's, which xors x's hash with y's hash shifted left by 2.
		/// Equal vectors still hash alike here.
		/// </summary>
		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
