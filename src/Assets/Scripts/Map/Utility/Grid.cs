/*
 * Holds a room's grid settings and tile references. Init may first rebuild the room randomly, but
 * only when both the global flag and randomThings.isRandomGenerated are set. It then builds
 * waypoints and adds CombineTiles to tileParent. If either tile array is empty, it refills both
 * from tileParent's children by tag. Tile pairs come from the local tilePairs, or else from
 * randomMap's first tile set. OnDrawGizmos draws the grid in the editor using the box size.
 */
using UnityEngine;

using System.Linq;

namespace NsMap
{
	public class Grid : MonoBehaviour
	{
		public MapRandomGeneration randomMap;

		[HideInInspector]
		public float gridSize 						= 3;

		public bool dontGenerateProps;

		[SerializeField]
		public TilePair[] tilePairs;

		/// <summary>
		/// Local tilePairs win when non-empty. Otherwise the first set of randomMap is used, and
		/// null is returned when neither source has entries.
		/// </summary>
		public TilePair[] allTilePairs
		{
			get
			{
				if (tilePairs.Length > 0)
					return tilePairs;
				else if (randomMap && randomMap.tileSets.Length > 0)
					return randomMap.tileSets[0].tiles;
				return null;
			}
		}

		[HideInInspector]
		public Vector3 roomSize;
		[HideInInspector]
		public Waypoint[] wayPoints;

		[HideInInspector]
		public Vector3 roomMin;
		[HideInInspector]
		public Vector3 roomMax;

		[HideInInspector]
		public BoxCollider box;
		[HideInInspector]
		public Transform tileParent;

		[HideInInspector]
		public Transform[] floorTiles;
		[HideInInspector]
		public Transform[] wallTiles;

		[HideInInspector]
		public Vector3 pos
		{
			get
			{
				return transform.position;
			}
		}
		/// <summary>
		/// Offsets by half a cell on x and z, so with gridSize 3 a grid at the origin has its
		/// center at (1.5, 0, 1.5).
		/// </summary>
		public Vector3 roomCenter
		{
			get
			{
				return pos + new Vector3 (1, 0, 1) * gridSize / 2;
			}
		}
		public Room room
		{
			get
			{
				return GetComponent<Room> ();
			}
		}

		public bool showGrid;
		[System.Serializable]
		public class RandomThings
		{
			public bool isRandomGenerated;
			public float size;
			public IntWithRange tileMaxAmount;
			public float tileRatio;
		}
		public RandomThings randomThings;

		public void Init ()
		{
			if (GameC.inst.randomGenerationEnabled && randomThings.isRandomGenerated)
			{
				GenerateRandom ();
			}

			RoomGeneration.GenerateWayPoints (this);
			tileParent.gameObject.AddComponent <CombineTiles> ();

			// Both arrays are refilled together, so a filled array is overwritten whenever the
			// other one is empty.
			if (floorTiles.Length == 0 || wallTiles.Length == 0)
			{
				floorTiles 						= tileParent.GetComponentsInChildren <Transform> ().Where (t => t.tag == "Floor").ToArray ();
				wallTiles 						= tileParent.GetComponentsInChildren <Transform> ().Where (t => t.tag == "WallTile").ToArray ();
			}
		}

		public void GenerateRandom ()
		{
			RoomGeneration.RandomRoom (this, randomThings.size, 0, randomThings.tileRatio);
		}

		/// <summary>
		/// Falls back to the first pair when no floor prefab name matches.
		/// </summary>
		public TilePair GetTilePairMatchingFloorName (string name)
		{
			foreach (TilePair t in allTilePairs)
			{
				if (t.floor.name == name)
					return t;
			}
			return allTilePairs[0];
		}

		void OnDrawGizmos()
		{
			if (!showGrid)
				return;

			if (showGrid && gridSize > 0.4f)
			{
				roomSize 						= box.size;
				roomMin 						= pos - roomSize / 2;
				roomMax 						= pos + roomSize / 2;

				Gizmos.color 					= new Color (0.2f, 0.4f, 0.2f, 0.8f);

				// Each line is snapped down to a multiple of gridSize, so the lines sit on
				// world-aligned cells even when roomMin is not aligned.
				for (float i = roomMin.z ; i < roomMax.z ; i += gridSize)
				{
					Gizmos.DrawLine (new Vector3 (roomMin.x, 0, Mathf.Floor (i / gridSize) * gridSize), new Vector3 (roomMax.x, 0, Mathf.Floor (i / gridSize) * gridSize));
				}
				for (float i = roomMin.x ; i < roomMax.x ; i += gridSize)
				{
					Gizmos.DrawLine (new Vector3 (Mathf.Floor (i / gridSize) * gridSize, 0, roomMin.z), new Vector3 (Mathf.Floor (i / gridSize) * gridSize, 0, roomMax.z));
				}

				Gizmos.color 					= new Color (0.5f, 0.7f, 0.7f, 0.4f);
				for (int x = -1 ; x < 2 ; x += 2)
				{
					for (int y = -1 ; y < 2 ; y += 2)
					{
						// The four cubes sit at 40% of the room's extent toward each corner.
						Gizmos.DrawCube (transform.position + new Vector3 (x * roomSize.x * 0.4f, 0, y * roomSize.z * 0.4f), new Vector3 (6, 1, 6));
					}
				}

				Gizmos.color 					= new Color (0.3f, 0.6f, 0.3f, 1);
				Gizmos.DrawWireCube (pos, new Vector3 (roomSize[0], 0, roomSize[2]));
				Gizmos.color 					= new Color (0.2f, 0.6f, 0.3f, 0.7f);
				Gizmos.DrawLine (new Vector3 (roomMin.x, 0, roomMin.z), new Vector3 (roomMax.x, 0, roomMax.z));
				Gizmos.DrawLine (new Vector3 (roomMax.x, 0, roomMin.z), new Vector3 (roomMin.x, 0, roomMax.z));

			}
		}
	}
}
