// Stand-in for the Unity engine: meshes, plain holders of vertices and triangles (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];

		// Triangle indices, one array for each sub-mesh.
		int[][] triangles = new int[][] { new int[0] };

		public int subMeshCount
		{
			get { return triangles.Length; }
			set
			{
				int[][] resized = new int[Math.Max(value, 0)][];
				for (int i = 0; i < resized.Length; i++)
					resized[i] = i < triangles.Length ? triangles[i] : new int[0];
				triangles = resized;
			}
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			this.triangles[submesh] = (int[])triangles.Clone();
		}

		// Puts every given mesh, placed by its matrix, into this one as a single sub-mesh.
		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> verts = new List<Vector3>();
			List<Vector3> norms = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int> tris = new List<int>();
			foreach (CombineInstance part in combine)
			{
				if (part.mesh == null) continue;
				int offset = verts.Count;
				foreach (Vector3 v in part.mesh.vertices) verts.Add(part.transform.MultiplyPoint3x4(v));
				norms.AddRange(part.mesh.normals);
				uvs.AddRange(part.mesh.uv);
				foreach (int[] sub in part.mesh.triangles)
					foreach (int index in sub) tris.Add(index + offset);
			}
			vertices = verts.ToArray();
			normals = norms.ToArray();
			uv = uvs.ToArray();
			triangles = new int[][] { tris.ToArray() };
		}
	}

	public sealed class MeshFilter : Component
	{
		// One mesh: Unity's per-object copy on reading mesh is not needed here.
		public Mesh mesh { get; set; }

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}
}
