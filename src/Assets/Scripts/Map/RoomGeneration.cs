/*
 * Builds room floors and walls from a random tile layout and links rooms through waypoints.
 * RandomRoom removes old walls, gets tile positions from RandomGrid, places one floor prefab per
 * position, stores the floors on the grid, and then derives walls from the edges of those floors.
 * GenerateWayPoints places one waypoint per direction near the room edge by raycasting.
 * ConnectRooms then pairs opposite waypoints of grids that sit exactly one spacing apart, so
 * waypoints must exist before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NsMap
{
    public static class RoomGeneration
    {
        /// <summary>
        /// Requires the grid's tileParent, tilePairs and randomThings to be set.
        /// </summary>
        public static void RandomRoom(Grid grid, float size, int algorithm = 0, float tileRatio = 0.7f)
        {

            // Old walls go first because walls are rebuilt from the new floor set at the end.
            DestroyWalls(grid);

            // Uses connectedness 1.5, centerMinSize 3 and centerBias 1. The tile cap comes from
            // the grid's random settings.
            Vector2[] tiles = RandomGrid.CreateGrid(size, grid.randomThings.tileMaxAmount.getValue, 1.5f, 3f, 1f);

            // Existing floor tiles are kept and new ones are appended after them.
            List<Transform> floorTilesExisting = new List<Transform>(GetExistingGridFloorTiles(grid));

            // This check comes after wall removal, so a grid without tile pairs ends with its
            // walls gone and no new floor.
            if (grid.tilePairs.Length <= 0)
            {
                Debug.Log("A grid was missing tilepairs", grid);
                return;
            }
            foreach (var pos in tiles)
            {
                //? Choose right floor piece randomly

                GameObject tile = grid.tilePairs.Select(tp => new RankedItem<TilePair, float>(tp, tp.pathPreference * (1 - Mathf.Min(Mathf.Abs(pos.x), Mathf.Abs(pos.y)) * 5 / size) + Random.value * 0.7f)).OrderByDescending(a => a.rank).Select(a => a.item.floor).First();

                // The tile is shifted half a cell so it sits at the cell centre, then scaled by
                // gridSize and offset by the grid's position.
                Vector3 tileObjPos = VectorUtility.V3fromV2(pos + Vector2.one / 2, 0) * grid.gridSize + grid.pos;

                // With destroyOverlap false, an occupied position keeps its existing tile and null
                // is returned, so reruns do not stack floors.
                GameObject floorTile = CreateTile(tile, grid, tileObjPos, Quaternion.identity, false);

                if (floorTile)
                {
                    floorTilesExisting.Add(floorTile.transform);
                }
            }

            // Must be set before CreateWallsForGrid, because GenerateWalls reads floorTiles.
            grid.floorTiles = floorTilesExisting.ToArray();

            CreateWallsForGrid(grid);
        }
        /// <summary>
        /// Selection is by name: any transform under tileParent whose name contains "Floor",
        /// including tileParent itself.
        /// </summary>
        static Transform[] GetExistingGridFloorTiles(Grid grid) => grid.tileParent.GetComponentsInChildren<Transform>().Where(t => t.name.Contains("Floor")).ToArray();
        /// <summary>
        /// For each of four directions, reuses the grid's waypoint or instantiates the prefab. It
        /// places the waypoint 1.5 units short of the first layer-8 hit within 45 units, or 5 units
        /// out if nothing is hit, at height 0 and facing back along the direction.
        /// </summary>
        public static void GenerateWayPoints(Grid grid)
        {
            Waypoint waypointPrefab = GameC.inst.wayPointPrefab.GetComponent<Waypoint>();
            Waypoint[] waypointsToBind = new Waypoint[4];

            for (int i = 0; i < 4; i++)
            {
                Vector3 offsetToUse;

                //? Find center point
                if (grid.wayPoints[i])
                {
                    // An existing waypoint casts from one unit above itself; otherwise the room
                    // centre is the origin.
                    offsetToUse = grid.wayPoints[i].transform.position + Vector3.up * 1;
                }
                else
                {
                    offsetToUse = grid.roomCenter;
                }

                Vector3 dir = VectorUtility.DirFromIndex(i);
                Quaternion rotToParent = Quaternion.LookRotation(-dir);

                if (Physics.Raycast(offsetToUse, dir, out RaycastHit hit, 45, 1 << 8))
                {
                    // Pulled 1.5 units back toward the ray origin, so the waypoint stands short of
                    // the hit surface.
                    hit.point -= dir * 1.5f;
                }
                else
                {
                    hit.point = offsetToUse + dir * 5;
                }

                // Height is forced to 0 whichever branch produced the point.
                hit.point = new Vector3(hit.point.x, 0, hit.point.z);

                Waypoint instantiated;

                if (grid.wayPoints[i])
                {
                    instantiated = grid.wayPoints[i];
                }
                else
                {
                    instantiated = Object.Instantiate(waypointPrefab);
                }

                instantiated.transform.position = hit.point;
                instantiated.transform.rotation = rotToParent;
                // Parented to the grid, so the waypoint moves with it.
                instantiated.transform.parent = grid.transform;

                instantiated.room = grid.room;

                waypointsToBind[i] = instantiated;
            }

            // Index i always matches direction i, which ConnectRooms relies on to find opposite
            // sides.
            grid.wayPoints = waypointsToBind;
        }

        /// <summary>
        /// For each grid not hidden on the map and each direction, finds every grid lying exactly
        /// distance away in that direction and connects the two facing waypoints. Hidden grids are
        /// skipped only as the source, so they can still be targets. With onlyRandoms, pairs where
        /// neither grid is random-generated are skipped.
        /// </summary>
        public static void ConnectRooms(bool onlyRandoms = true, float distance = 45)
        {
            foreach (Grid grid in Object.FindObjectsOfType<Grid>())
            {
                if (grid.room.hiddenOnMap)
                {
                    continue;
                }
                for (int i = 0; i < 4; i++)
                {
                    Vector3 dir = VectorUtility.DirFromIndex(i);

                    if (!onlyRandoms && grid.wayPoints[i])
                    {
                        // A full rerun clears each outgoing target first, so stale links do not
                        // survive when no neighbour is found.
                        grid.wayPoints[i].targetWayPoint = null;
                    }

                    foreach (Grid grid2 in Object.FindObjectsOfType<Grid>())
                    {
                        if (onlyRandoms && !grid.randomThings.isRandomGenerated && !grid2.randomThings.isRandomGenerated)
                        {
                            continue;
                        }

                        // Example: with distance 45, grid2 must lie within 0.1 units of grid.pos +
                        // dir*45.
                        if ((grid.pos + dir * distance - grid2.pos).magnitude >= 0.1f)
                        {
                            continue;
                        }

                        // Index two steps on, wrapped into 0..3. For example, 3 becomes 5 and then
                        // 1.
                        int connectedSide = i + 2;
                        if (connectedSide >= 4) connectedSide -= 4;

                        if (grid.wayPoints[i] && grid2.wayPoints[connectedSide])
                        {
                            Waypoint.ConnectWayPoints(grid.wayPoints[i], grid2.wayPoints[connectedSide]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Placement of one wall, plus the tile pair whose wall prefab it uses.
        /// </summary>
        public struct Wall
        {
            public Vector3 position;
            public Quaternion rotation;
            public TilePair tilePair;

            public Wall(Vector3 Position, Quaternion Rotation, TilePair TilePairr)
            {
                position = Position;
                rotation = Rotation;
                tilePair = TilePairr;
            }
            public GameObject prefab => tilePair.wall;
        }

        /// <summary>
        /// Replaces grid.wallTiles with only the walls created in this call. CreateTile first
        /// destroys any tileParent child at the same position.
        /// </summary>
        public static void CreateWallsForGrid(Grid grid)
        {
            Wall[] walls = GenerateWalls(grid);

            List<Transform> wallTilesExisting = new List<Transform>();

            foreach (var item in walls)
            {
                GameObject wall = CreateTile(item.tilePair.wall, grid, item.position, item.rotation);

                if (wall)
                {
                    wallTilesExisting.Add(wall.transform);
                }
            }

            grid.wallTiles = wallTilesExisting.ToArray();
        }

        /// <summary>
        /// For every floor tile and each of four directions, adds a wall when no floor tile lies
        /// exactly gridSize away. Example: with gridSize 4, a tile at (0,0,0) and none at (4,0,0)
        /// gives a wall at (2,1.5,0) facing back toward the tile.
        /// </summary>
        public static Wall[] GenerateWalls(Grid grid)
        {
            Transform[] gridTiles;

            if (grid.floorTiles.Length > 0)
            {
                gridTiles = grid.floorTiles;
            }
            else
            {
                // Fallback when floorTiles is empty: floors are found by name under tileParent.
                gridTiles = grid.tileParent.GetComponentsInChildren<Transform>().Where(t => t.name.Contains("Floor")).ToArray();
            }

            float size = grid.gridSize;
            List<Wall> result = new List<Wall>();

            foreach (var tilePiece in gridTiles)
            {
                Vector3 pos = tilePiece.transform.position;

                for (int i = 0; i < 4; i++)
                {
                    Vector3 dir = VectorUtility.DirFromIndex(i) * size;
                    bool isWall = true;

                    foreach (var checker in gridTiles)
                    {
                        // Unity's Vector3 == tolerates tiny float differences, so neighbours
                        // placed by the same formula match.
                        if (checker.position - pos == dir)
                        {
                            isWall = false;
                            break;
                        }
                    }

                    if (isWall)
                    {
                        Vector3 wallPos = pos + dir / 2 + new Vector3(0, 1.5f, 0);
                        Quaternion wallRot = Quaternion.LookRotation(-dir);

                        // The wall style follows the tile pair whose floor matches this tile's
                        // name.
                        result.Add(new Wall(wallPos, wallRot, grid.GetTilePairMatchingFloorName(tilePiece.name)));
                    }
                }
            }

            return result.ToArray();
        }
        public static void DestroyWalls(Grid grid)
        {
            foreach (Transform t in grid.tileParent)
            {
                if (t.name.Contains("Wall"))
                {
                    // Object.Destroy only takes effect at the end of the frame. The lift also
                    // keeps these walls from matching the positions CreateTile checks in the same
                    // frame.
                    t.transform.position += Vector3.up * 111; //If Destroy wouldnt work sometimes
                    Object.Destroy(t.gameObject);
                }
            }
        }

        /// <summary>
        /// With destroyOverlap, destroys every child at pos and always creates the tile. Without
        /// it, returns null when any child already sits at pos. Every created object, floors
        /// included, is put on the "Wall" layer.
        /// </summary>
        private static GameObject CreateTile(GameObject objToCreate, Grid grid, Vector3 pos, Quaternion rot, bool destroyOverlap = true)
        {
            bool createNewTile = true;
            if (destroyOverlap)
            {
                foreach (Transform t in grid.tileParent)
                {
                    if (t.position == pos)
                    {
                        Object.Destroy(t.gameObject);
                    }
                }
            }
            else
            {
                foreach (Transform t in grid.tileParent)
                {
                    if (t.position == pos)
                    {
                        createNewTile = false;
                        break;
                    }
                }
            }

            if (createNewTile)
            {
                GameObject instantiated = Object.Instantiate(objToCreate);
                instantiated.transform.position = pos;
                instantiated.transform.rotation = rot;
                instantiated.layer = LayerMask.NameToLayer("Wall");
                if (grid.tileParent != null)
                {
                    instantiated.transform.parent = grid.tileParent;
                }

                return instantiated;
            }

            return null;
        }
    }
}
