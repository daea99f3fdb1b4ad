/*
 * In Awake, merges the meshes of this object and its children into one new child object per
 * distinct shared material. The merge uses each tile's world matrix and hides the original
 * renderers, then the component removes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CombineTiles : MonoBehaviour {

	
	void Awake () 
	{
		MeshFilter[] tiles = GetComponentsInChildren<MeshFilter>();
		
		List<Material> materials = new List<Material>();
		
		
		foreach(MeshFilter f in tiles) {
			if(!materials.Contains(f.GetComponent<Renderer>().sharedMaterial)) {
				materials.Add(f.GetComponent<Renderer>().sharedMaterial);
			}
		}
		
		// create combined meshes from tiles with same material
		
		foreach(Material mat in materials.ToArray ()) {
			
			MeshFilter[] allTilesWithMat = (from m in tiles
			                                where m.GetComponent<Renderer>().sharedMaterial == mat
			                                select m).ToArray();
			
			CombineInstance[] combine = new CombineInstance[allTilesWithMat.Length];
			
			for(int i = 0; i < allTilesWithMat.Length; i++) {
				
				combine[i].mesh = allTilesWithMat[i].sharedMesh;
				combine[i].transform = allTilesWithMat[i].transform.localToWorldMatrix;
				allTilesWithMat[i].GetComponent<Renderer>().enabled = false;
			}
			
			CreateCombineMeshObject(combine, mat, "_Combine: " + mat.name);
		}
		
		// Only this component is destroyed, so the combined children and the hidden tiles remain
		// and the merge runs once.
		Destroy (this);

	}
	
	/// <summary>
	/// CombineMeshes merges the pieces into a single submesh by default, so one material covers the
	/// whole object.
	/// </summary>
	void CreateCombineMeshObject(CombineInstance[] combine, Material mat, string name) {
		GameObject obj = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		obj.transform.parent = gameObject.transform;
		
		obj.GetComponent<MeshFilter>().mesh = new Mesh();
		obj.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		obj.GetComponent<Renderer>().material = mat;
		obj.GetComponent<Renderer>().enabled = true;
	}
	
}
