/*
 * Builds one flat mesh on this object from its child tiles. Each child MeshFilter adds a 3 by 3
 * quad at its local position, and its own renderer is hidden. Only the children's positions and
 * shared materials are read, not their mesh shapes. One submesh is made per distinct material.
 * Corners that fall on the same point are reused, and every normal points up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]

public class CombineMeshes : MonoBehaviour {

	float height;
	float width;

	void Start () {

		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>().
			Where(m => (m.gameObject != gameObject)).ToArray();
		
		List<Material> materials = new List<Material>();
		
		MeshFilter filter = GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		filter.mesh = mesh;
		
		foreach(MeshFilter f in meshFilters) {
			if(!materials.Contains(f.GetComponent<Renderer>().sharedMaterial)) {
				materials.Add(f.GetComponent<Renderer>().sharedMaterial);
			}
		}
		GetComponent<Renderer>().materials = materials.ToArray();
		mesh.subMeshCount = materials.Count();
		
		width = 3;
		height = 3;
		
		List<Vector3> verts = new List<Vector3>();
		// These are the corners of a 3 by 3 square centred on a tile in the xz plane:
		// (-1.5,0,-1.5), (1.5,0,-1.5), (-1.5,0,1.5) and (1.5,0,1.5).
		Vector3[] assigningVectors = {
			new Vector3(-width, 0, -height) / 2,
			new Vector3(width, 0, -height) / 2,
			new Vector3(-width, 0, height) / 2,
			new Vector3(width, 0, height) / 2
		};

		List<Vector2> uvs = new List<Vector2>();
		Vector2[] assigningUvs = {
			new Vector2(0, 0),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(1, 1)
		};
		
		for(int subMeshCounter = 0; subMeshCounter < materials.Count(); subMeshCounter++) {
			
			Material mat = materials[subMeshCounter];
			
			List<int> triangles = new List<int>();
			
			foreach(MeshFilter f in meshFilters.Where ( m => m.GetComponent<Renderer>().sharedMaterial == mat)) {
				
				f.GetComponent<Renderer>().enabled = false;
				
				int[] indices = new int[4];
				
				for(int i = 0; i < 4; i++) {
					Vector3 v = f.transform.localPosition + assigningVectors[i];
					
					// The lookup needs an exact match, so a corner shared by neighbours becomes
					// one vertex. For example, tiles at x 0 and x 3 both have a corner at x 1.5.
					// The lookup is linear, so the build time grows quadratically with the tile
					// count.
					int index = verts.IndexOf(v);
					if(index < 0) {
						index = verts.Count();
						verts.Add(v);
						// the corner's uv, moved by the tile's place: a vertex shared with the next tile fits its corner too
						uvs.Add(assigningUvs[i] + new Vector2(f.transform.localPosition.x / width, f.transform.localPosition.z / height));
					}
					
					indices[i] = index;
				}
				
				
				// Vertices are assigned before SetTriangles, because Unity rejects triangle
				// indices beyond the current vertex count.
				mesh.vertices = verts.ToArray();
				// Each quad becomes two triangles, wound 0-2-1 and 2-3-1. This ordering makes the
				// front face point up.
				triangles.AddRange(new int[] {indices[0], indices[2], indices[1], 
					indices[2], indices[3], indices[1]});
			}
			
			mesh.SetTriangles(triangles.ToArray(), subMeshCounter);
			
		}
		
		// set uvs
		
		mesh.uv = uvs.ToArray();
		
		// set normals
		
		Vector3[] normals = new Vector3[verts.Count()];
		
		for(int i = 0; i < verts.Count(); i++) {
			normals[i] = Vector3.up;
		}
		
		mesh.normals = normals;
		
	}
}
