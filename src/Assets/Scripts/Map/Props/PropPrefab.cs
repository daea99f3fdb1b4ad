using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace NsMap
{
	/// <summary>
	/// Marks a prop prefab with the placement group SetupProps puts it in.
	/// </summary>
	public class PropPrefab : MonoBehaviour
	{
		public enPropPlacement placement;

		/// <summary>
		/// Sorts the props by placement and scatters each group over the grid's tiles. Prefabs
		/// without a PropPrefab go on the ground.
		/// </summary>
		public static void SetupProps (Grid grid, GameObject[] props)
		{
			List<GameObject> placeOnGround 		= new List<GameObject> ();
			List<GameObject> placeOnWall 			= new List<GameObject> ();
			List<GameObject> placeNearPath 			= new List<GameObject> ();

			foreach (var propPrefab in props)
			{
				if (propPrefab.GetComponent <PropPrefab> ())
				{
					switch (propPrefab.GetComponent<PropPrefab> ().placement)
					{
						case enPropPlacement.ground:
							placeOnGround.Add (propPrefab);
						break;
						case enPropPlacement.onWall:
							placeOnWall.Add (propPrefab);
						break;
						case enPropPlacement.nearPath:
							placeNearPath.Add (propPrefab);
						break;
					}
				} else
				{
					placeOnGround.Add (propPrefab);
				}
			}

			Transform propParent 			= grid.room.transform.FindChild ("Props");
			
			PlaceOnGround (grid, placeOnGround.ToArray (), propParent);
			PlaceOnWall (grid, placeOnWall.ToArray (), propParent);
			PlaceNearPath (grid, placeNearPath.ToArray (), propParent);
		}

		static void PlaceOnGround (Grid grid, GameObject[] props, Transform propParent)
		{
			float minDistanceFromPath 		= 4;

			// Each floor tile gets a random offset of up to 0.7 in x and z. Points closer than 4
			// to the lines through roomCenter are dropped, and the rest are shuffled.
			Vector3[] places 				= grid.floorTiles.Select (t => new {t, c = t.position + new Vector3 (Random.value, 0, Random.value) * 0.7f})
													.Where (a => DistanceFromPath (a.c, grid) >= minDistanceFromPath)
													.OrderByDescending (a => Random.value)
													.Select (a => a.c)
													.ToArray ();

			// Only as many props as there are places are spawned; extra props are skipped.
			for (int i = 0 ; i < Mathf.Min (props.Length, places.Length) ; i++)
			{
				GameObject newProp 		= Instantiate (props[i], places[i], Quaternion.LookRotation (Random.insideUnitCircle.V3fromV2 ()));
				newProp.transform.parent = propParent;
			}
		}

		static void PlaceOnWall (Grid grid, GameObject[] props, Transform propParent)
		{
			float minDistanceFromPath 		= 2;

			// Wall props take the tile's own position and rotation. A tile whose up vector points
			// along +z gets up to 0.4 subtracted from its random score, so it tends to sort later.
			Transform[] places 				= grid.wallTiles.Select (t => new {t, c = t.position})
												.Where (a => DistanceFromPath (a.c, grid) >= minDistanceFromPath)
												.Select (a => new {a, pref = a.t.transform.up.z * -0.4f})
												.OrderByDescending (a => Random.value + a.pref)
												.Select (a => a.a.t)
												.ToArray ();

			for (int i = 0 ; i < Mathf.Min (props.Length, places.Length) ; i++)
			{
				Transform place 			= places[i];
				GameObject newProp 			= Instantiate (props[i], place.position, place.rotation);
				newProp.transform.parent 	= propParent;
			}
		}

		static void PlaceNearPath (Grid grid, GameObject[] props, Transform propParent)
		{
			float minDistanceFromPath 		= 2;

			// Floor points lie up to 1 off each tile and at least 2 from the center lines. Points
			// nearest a distance of 3 sort first, with up to 1 of random jitter; e.g. distance 3
			// scores 0 and distance 5 scores 2.
			Vector3[] places 				= grid.floorTiles.Select (t => new {t, c = t.position + new Vector3 (Random.value, 0, Random.value) * 1})
													.Select (a => new {a, dp = DistanceFromPath (a.c, grid)})
													.Where (a => a.dp >= minDistanceFromPath)
													.Select (a => new {a, pref = Mathf.Abs (a.dp - 3)})
													.OrderBy (a => a.pref + Random.value)
													.Select (a => a.a.a.c)
													.ToArray ();

			for (int i = 0 ; i < Mathf.Min (props.Length, places.Length) ; i++)
			{
				GameObject newProp 		= Instantiate (props[i], places[i], Quaternion.LookRotation (Random.insideUnitCircle.V3fromV2 ()));
				newProp.transform.parent = propParent;
			}
		}

		/// <summary>
		/// Distance to the nearer of the two axis-parallel lines through roomCenter; e.g. center
		/// (1.5,0,1.5) and pos (5,0,2) give min(3.5, 0.5) = 0.5.
		/// </summary>
		static float DistanceFromPath (Vector3 pos, Grid grid)
		{
			return Mathf.Min (Mathf.Abs (grid.roomCenter.x - pos.x), Mathf.Abs (grid.roomCenter.z - pos.z));
		}
	}
}
