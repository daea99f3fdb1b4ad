// Stand-in for the Unity engine: Matrix4x4, a transform's local-to-world placement, carried as plain data.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		// Kept as the position, rotation and scale it was made from; the game only copies the value around.
		Vector3 position;
		Quaternion rotation;
		Vector3 scale;

		// Not called by the game; Transform.localToWorldMatrix makes one, Mesh.CombineMeshes applies it.
		internal static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Matrix4x4 m;
			m.position = position;
			m.rotation = rotation;
			m.scale = scale;
			return m;
		}

		internal Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return position + rotation * Vector3.Scale(scale, point);
		}
	}
}
