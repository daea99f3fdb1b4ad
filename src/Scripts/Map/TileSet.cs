/*
 * Holds the tile pairs, prop prefabs and lighting prefab of one tile set.
 */
using UnityEngine;



public class TileSet : MonoBehaviour {
	public TilePair[] tiles;
	public GameObject[] props;
	
	public GameObject lightingPrefab;


}
