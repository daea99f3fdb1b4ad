using UnityEngine;

/// <summary>Directions and conversions between the ground plane (x, z) and grid vectors (x, y).</summary>
public static class VectorUtility
{
	/// <summary>The four grid directions: 0 forward, 1 right, 2 back, 3 left; index i + 2 is opposite i, and indices wrap.</summary>
	public static Vector2 DirFromIndexV2(int index)
	{
		switch (((index % 4) + 4) % 4) {
			case 0: return new Vector2(0, 1);
			case 1: return new Vector2(1, 0);
			case 2: return new Vector2(0, -1);
			default: return new Vector2(-1, 0);
		}
	}

	public static Vector3 DirFromIndex(int index)
	{
		return DirFromIndexV2(index).V3fromV2();
	}

	/// <summary>(x, y) on the ground plane: (x, height, y).</summary>
	public static Vector3 V3fromV2(this Vector2 v, float y = 0)
	{
		return new Vector3(v.x, y, v.y);
	}

	/// <summary>The ground-plane part (x, z).</summary>
	public static Vector2 V2fromV3(this Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}

	/// <summary>The forward direction of these Euler angles.</summary>
	public static Vector3 EulerToDir(Vector3 euler)
	{
		return Quaternion.Euler(euler) * Vector3.forward;
	}

	/// <summary>The starting velocity that covers the displacement in the given time under Physics.gravity.</summary>
	public static Vector3 PhysicsThrowDirection(Vector3 displacement, float time)
	{
		return displacement / time - Physics.gravity * (time / 2);
	}
}
