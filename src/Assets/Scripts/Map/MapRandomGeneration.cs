/*
 * Builds a random level map in a Unity scene. Create picks a tile set and asks RandomGrid for grid
 * positions, then places rooms in a fixed order: start room, boss room, optional outpost, quest
 * rooms, special rooms, and plain enemy rooms on whatever positions remain. A shared list of taken
 * grid positions and a list of special rooms are passed through these steps, so a position claimed
 * by one step is skipped by later ones. Once all rooms exist, every Grid in the scene is
 * initialised, and a shrine, enemies, props, icons and lighting are added. The static Init runs
 * Create only when the component is flagged for generation and has at least one non-null tile set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NsQuest;
using NsGear;

namespace NsMap
{
    public class MapRandomGeneration : MonoBehaviour
    {
        /// <summary>
        /// Checked by Init; when false, Init never generates with this component.
        /// </summary>
        public bool alwaysUseThisForGeneration;
        public Room roomPrefab;
        public TileSet[] tileSets;
        TileSet currentTileSet;
        /// <summary>
        /// Create raises this to at least 6 before it is used.
        /// </summary>
        public int roomAmount = 8;
        [SerializeField]
        public EnemySet[] enemySets;
        public IntWithRange enemyAmount;
        public Enemy[] bosses;
        public Shrine shrinePrefab;
        public OutPostRoom outPostPrefab;
        public Room lastRoomPrefab;
        public Room startRoomPrefab;
        public Room[] specialRoomPrefabs;
        public IntWithRange specialRoomAmount;
        public Quest[] randomQuests;
        public IntWithRange randomQuestAmount;
        public Quest[] alwaysQuests;
        public Book bookPrefab;
        /// <summary>
        /// Passed straight to RandomGrid.CreateGrid along with centerBias below.
        /// </summary>
        public float roomConnectedness;
        public float centerBias;
        public IntWithRange propAmount;

        /// <summary>
        /// World distance between neighbouring grid cells, read from GameC at the start of Create.
        /// Grid coordinates are multiplied by it to place rooms and divided by it to turn world
        /// positions back into grid space.
        /// </summary>
        int roomPlacementDistance;

        /// <summary>
        /// Grid coordinates of every room; they are filled by Create and are the pool all placement
        /// steps choose from.
        /// </summary>
        Vector2[] mapGridV2positions;

        public void Create()
        {
            roomPlacementDistance = GameC.inst.randomRoomPlacementDistance;
            // Keeps the map at six or more rooms, whatever the inspector value is.
            roomAmount = Mathf.Max(roomAmount, 6);

            tileSets = tileSets.Where(t => t != null).ToArray();
            // Init only calls Create when at least one non-null tile set remains after this
            // filter.
            currentTileSet = tileSets[ERandom.RandInt(tileSets.Length)];

            // Grid side grows with the square root of the room count, e.g. 8 rooms: sqrt 2.83,
            // truncated to 2, so 1 + 4 = 5; 16 rooms gives 9.
            int gridSize = 1 + 2 * (int)Mathf.Sqrt(roomAmount);
            mapGridV2positions = RandomGrid.CreateGrid(gridSize, roomAmount, roomConnectedness, 1.2f, centerBias);
            // Regenerates up to five times while the grid has fewer than half the requested rooms
            // (integer half, e.g. under 4 for 8). After five tries the last grid is kept whatever
            // its size.
            for (int i = 0; i < 5; i++)
            {
                if (mapGridV2positions.Length < roomAmount / 2)
                {
                    mapGridV2positions = RandomGrid.CreateGrid(gridSize, roomAmount, roomConnectedness, 1.2f, centerBias);
                    Debug.Log("Room grid had no positions - try " + i);
                }
                else
                    break;
            }

            List<Room> specialRooms = new List<Room>();
            List<Vector2> takenV2positions = new List<Vector2>();

            Transform playerPosition = SceneInitializer.inst.startLocation;
            // startroom & start position
            Vector2 startPosV = mapGridV2positions
                .Select(p => new { p = p, d = -p.y - 5 * RandomGrid.ConnectedTiles(mapGridV2positions, p) + Random.value * 5 })
                .OrderByDescending(a => a.d)
                .Select(a => a.p).First();
            Room startRoom = EInstantiation.Instantiate(startRoomPrefab ?? roomPrefab, GridV2toRoomPosition(startPosV), Quaternion.identity,
                "Rooms", false) as Room;
            startRoom.grid.tilePairs = currentTileSet.tiles;
            specialRooms.Add(startRoom);
            takenV2positions.Add(startPosV);

            SceneInitializer.inst.startRoom = startRoom;

            startRoom.roomType = enRoomType.entrance;

            // Player starts 1.5 units along x and z from the start room's position.
            playerPosition.position = startRoom.pos +
                1.5f * new Vector3(1, 0, 1);
            // World-space start; later steps divide it by roomPlacementDistance to compare it with
            // grid coordinates.
            Vector2 startPos = playerPosition.position.V2fromV3();

            Vector2[] takenPoss = takenV2positions.ToArray();

            // Scores free positions as 4 times the grid distance from the start, minus 5 per
            // connection, plus a random 0 to 5. For example, distance 3 with one connection gives
            // 12 - 5 + r, so far, poorly connected cells become the boss room.
            Vector2 lastPosV = mapGridV2positions
                .Where(p => !takenPoss.Contains(p)) // where position not already taken by others
                .Select(p => new { p = p, d = Vector2.Distance(p, startPos / roomPlacementDistance) * 4f - 5 * RandomGrid.ConnectedTiles(mapGridV2positions, p) + Random.value * 5 })
                .OrderByDescending(a => a.d)
                .Select(a => a.p).First();
            
            // big room (boss)
            Room lastRoom = EInstantiation.Instantiate(lastRoomPrefab ?? roomPrefab, GridV2toRoomPosition(lastPosV),
                Quaternion.identity, "Rooms", false) as Room;
            takenV2positions.Add(lastPosV);
            specialRooms.Add(lastRoom);

            lastRoom.roomType = enRoomType.boss;
            SpawnBoss(lastRoom, bosses);

            // scene transitioner = teleport next scene
            SceneTransitioner transitioner = SceneTransitioner.inst;
            // The level exit sits 0.5 units along x and z inside the boss room.
            transitioner.transform.position = lastRoom.pos +
                0.5f * new Vector3(1, 0, 1);
            transitioner.nextLevelFromGamec = true;

            //special rooms with own pref

            Room outPostRoom = null;
            if (outPostPrefab)
            {
                // Picks the free position the outpost prefab's own placementPreference rates
                // highest.
                Vector2 outPostPosV = mapGridV2positions
                    .Where(p => !takenV2positions.Contains(p)) // where position not already taken by others
                    .Select(p => new { p = p, pref = outPostPrefab.placementPreference.GetPreferenceValue(p, RandomGrid.ConnectedTiles(mapGridV2positions, p)) })
                    .OrderByDescending(a => a.pref) // order by
                    .Select(a => a.p).ToArray().First();
                outPostRoom = (Room)EInstantiation.Instantiate(outPostPrefab, GridV2toRoomPosition(outPostPosV), Quaternion.identity,
                    "Rooms", false);
                takenV2positions.Add(outPostPosV);
                specialRooms.Add(outPostRoom);
                // Each Book inside the outpost takes its dialog from bookPrefab.
                foreach (Book b in outPostRoom.GetComponentsInChildren<Book>())
                {
                    b.dialog = bookPrefab.dialog;
                }
            }
            // quests
            if (GameC.inst.questsEnabled)
            {
                // Sorting by a random key shuffles the quests; null entries are dropped first.
                IOrderedEnumerable<Quest> ar = randomQuests.Where(q => q).OrderByDescending(q => Random.value);
                // Takes the requested number, capped at how many quests exist.
                Quest[] chosenRandomQuests = ar.Take(Mathf.Min(ar.Count(), randomQuestAmount.getValue)).ToArray();
                // Always-quests come first, followed by the randomly chosen ones.
                Quest[] createdQuests = alwaysQuests.Concat(chosenRandomQuests).ToArray();

                foreach(Quest createQuest in createdQuests)
                {
                    Quest q = Quest.AddQuest(createQuest);
                    // A quest giver is spawned only when the quest has a giver prefab and an
                    // outpost room was created; it stands at the outpost position.
                    if (q.questGiverPrefab && outPostRoom)
                    {
                        q.questGiver = Object.Instantiate(q.questGiverPrefab, outPostRoom.pos, Quaternion.identity);
                        q.questGiver.quest = q;
                    }
                    // Init runs after the giver, if any, has been linked to the quest.
                    q.Init();


                    // create quest rooms
                    foreach(QOWithRooms oroom in q.objectives.Select(o => o as QOWithRooms).Where(o => o))
                    {
                        List<Room> createdQuestRooms = new List<Room>();
                        foreach(Room croomPref in oroom.questRoomPrefabs.Where(r => r))
                        {
                            // CreateRoom returns null once no free position remains. The break
                            // stops that objective's remaining rooms, and only the rooms actually
                            // made are recorded.
                            Room croom = CreateRoom<Room>(croomPref, mapGridV2positions, ref specialRooms, ref takenV2positions);
                            if (!croom) break;
                            croom.roomIcon = DefaultStuff.inst.mapIcons.quest;
                            createdQuestRooms.Add(croom);
                        }

                        oroom.createdQuestRooms = createdQuestRooms.ToArray();
                    }
                }
            }

            
            // Same shuffle-and-cap selection as the random quests.
            IOrderedEnumerable<Room> sprOrdered = specialRoomPrefabs.Where(q => q).OrderByDescending(q => Random.value);
            Room[] sprList = sprOrdered.Take(Mathf.Min(sprOrdered.Count(),
                specialRoomAmount.getValue)).ToArray();
            foreach (Room croomPref in sprList)
            {
                Room croom = CreateRoom<Room>(croomPref, mapGridV2positions, ref specialRooms, ref takenV2positions);
                if (croom) croom.roomType = enRoomType.special;
            }

            // generate basic rooms
            foreach (Vector2 position in mapGridV2positions.Where(p => !takenV2positions.Contains(p))) // all positions
            {
                Room room = (Room)EInstantiation.Instantiate(roomPrefab,
                    GridV2toRoomPosition(position),
                    Quaternion.identity, "Rooms", false);
                room.grid.tilePairs = currentTileSet.tiles;
                room.roomType = enRoomType.basicEnemyRoom;
            }

            // Collects every Room in the scene after placement, both generated and pre-placed
            // ones.
            Room[] rooms = Object.FindObjectsOfType<Room>();
            
            // Grids marked as random-generated receive the current tile set before Init; every
            // grid is initialised either way.
            foreach (Grid g in Object.FindObjectsOfType<Grid>())
            {
                if (g.randomThings.isRandomGenerated)
                {
                    g.tilePairs = currentTileSet.tiles;
                }
                g.Init();
            }

            // Any exception during shrine placement is logged, and generation carries on without a
            // shrine.
            try
            {
                if (shrinePrefab)
                {
                    // Candidates exclude special and hidden rooms. Each scores +5 if it is more
                    // than 2 grid units from the start, minus 5 per connection, plus a random 0 to
                    // 5, and the top score becomes the shrine room.
                    Room[] shrineRooms = rooms.Where(r => !specialRooms.Contains(r) && (!r.hiddenOnMap)) // not the start or boss room
                        .Select(r => new { r = r, p = new Vector2(r.pos.x, r.pos.z) / roomPlacementDistance })
                        .Select(a => new { r = a.r, p = a.p, x = ((Vector2.Distance(a.p, startPos / roomPlacementDistance) > 2) ? (5) : 0) - 5 * RandomGrid.ConnectedTiles(mapGridV2positions, a.p) + Random.value * 5 })
                        .OrderByDescending(a => a.x).Select(a => a.r).ToArray();
                    if (shrineRooms.Length > 0)
                    {
                        Room shrineRoom = shrineRooms[0];
                        shrineRoom.roomType = enRoomType.shrine;

                        // The shrine is placed at the room centre, facing Vector3.back.
                        Shrine shrine = Object.Instantiate(shrinePrefab.gameObject, shrineRoom.grid.roomCenter, Quaternion.LookRotation(Vector3.back)).GetComponent<Shrine>();

                        if (GameC.inst.currentLevelSet.shrineBuffsAvailable)
                        {
                            shrine.buffPrefabs = GameC.inst.currentLevelSet.shrineBuffsAvailable.buffs;
                        }
                        if (GameC.inst.currentLevelSet.shrineGearsAvailable)
                        {
                            // Items that are not ShrineGear become null entries through the as
                            // cast.
                            shrine.shrineGears = GameC.inst.currentLevelSet.shrineGearsAvailable.items.Select(i => i as ShrineGear).ToArray();
                        }

                        // Marking the shrine room special keeps enemies out of it, because
                        // ableRooms below is evaluated lazily after this.
                        specialRooms.Add(shrineRoom);
                    }
                }
            }
            catch
            {
                Debug.Log("Shrine creation error!");
            }
            
            // Only basic enemy rooms that were never claimed receive enemies.
            IEnumerable<Room> ableRooms = rooms.Where(r => !specialRooms.Contains(r) && r.roomType == enRoomType.basicEnemyRoom); // if room is not yet used

            // Spawn rooms with enemies if normal room available
            foreach (Room room in ableRooms)
            {
                try
                {
                    // Each room draws its own random enemy set; a failure such as an empty set
                    // array is caught and logged per room.
                    Enemy[] enemies = (enemySets[ERandom.RandInt(enemySets.Length)]).enemies;
                    SpawnEnemies(room, enemies, enemyAmount.getValue, true);
                }
                catch
                {
                    Debug.LogWarning("Enemies for a room not found!");
                }
            }
            // Props and icons go to every room, special ones included.
            foreach (Room room in rooms)
            {
                SpawnProps(room, currentTileSet.props, propAmount.getValue);
                room.SetIcon();
            }
            if (currentTileSet.lightingPrefab)
            {
                // Removes the first main light found, so the tile set's lighting prefab replaces
                // it.
                foreach (LightControl li in Object.FindObjectsOfType<LightControl>().Where(li => li.isMainLight))
                {
                    Object.Destroy(li.gameObject);
                    break;
                }
                (EInstantiation.Instantiate(currentTileSet.lightingPrefab, "Lights", false) as GameObject).AddComponentIfMissing<LightControl>();
            }
        }

        /// <summary>
        /// Places one prefab on the free position its placementPreference rates highest. It records
        /// that position and the room in the shared lists, and returns null without placing
        /// anything when every position is taken.
        /// </summary>
        T CreateRoom<T>(Room roomPrefab, Vector2[] positions, ref List<Room> specialRooms, ref List<Vector2> takenPositions) where T : Room
        {
            Vector2[] takenPoss = takenPositions.ToArray();
            if (positions.All(p => takenPoss.Contains(p))) return null; // the grid has no free position left
            Vector2 posV = positions.Where(p => !takenPoss.Contains(p)) // where position not already taken by others
                .Select(p => new { p = p, pref = roomPrefab.placementPreference.GetPreferenceValue(p, RandomGrid.ConnectedTiles(positions, p)) })
                .OrderByDescending(a => a.pref) // order by
                .Select(a => a.p).First();
            T cRoom = EInstantiation.Instantiate(roomPrefab, GridV2toRoomPosition(posV), Quaternion.identity,
                "Rooms", false) as T;
            takenPositions.Add(posV);
            specialRooms.Add(cRoom);
            return cRoom;
        }

        /// <summary>
        /// Spawns amount enemies around the room position, each facing the room's centre point.
        /// </summary>
        void SpawnEnemies(Room room, Enemy[] enemyPrefabs, int amount = 1, bool useBalancedRoles = true)
        {
            Enemy[] candidates = enemyPrefabs.Where(e => e != null).ToArray();
            if (candidates.Length <= 0)
            {
                return;
            }

            // One counter per role, indexed by the role's integer value, so role values must run
            // from zero without gaps.
            int[] roleAmounts = new int[System.Enum.GetValues(typeof(enEnemyRole)).Length];

            for (int i = 0; i < amount; i++)
            {
                // A random unit-sphere offset with y zeroed keeps each enemy within one unit of
                // the room position on the ground plane.
                Vector3 pos = room.pos + Random.onUnitSphere * 1;
                pos.y = 0;
                Quaternion rot = Quaternion.LookRotation(room.pos - pos);
                Enemy chosenEnemy;
                if (useBalancedRoles)
                {
                    // Score is a random 0 to 2 minus how many of that role are already spawned. A
                    // role used once scores -1 to 1, against 0 to 2 for an unused role, so roles
                    // spread evenly.
                    chosenEnemy = candidates.Select(e => new { e = e, p = Random.value * 2f - roleAmounts[(int)e.enemyVars.primaryRole] })
                        .OrderByDescending(a => a.p).Select(a => a.e).First();
                    roleAmounts[(int)chosenEnemy.enemyVars.primaryRole]++;
                }
                else {
                    chosenEnemy = candidates[ERandom.RandInt(candidates.Length)];
                }
                Enemy newEnemy = Object.Instantiate(chosenEnemy, pos, rot);
                SetEnem(room, newEnemy);
            }
        }
        /// <summary>
        /// Places one boss at the room's grid centre and does nothing when there are no non-null
        /// candidates.
        /// </summary>
        void SpawnBoss(Room room, Enemy[] enemyPrefabs)
        {
            IEnumerable<Enemy> candidates = enemyPrefabs.Where(e => e != null);
            if (candidates.Count() == 0)
                return;
            // check is enemies are already defeated
            List<int> usedEnemies = GameC.inst.defeatedEnemyIDs;
            // Bosses not yet defeated get +1 on a random key, so they rank ahead of defeated ones
            // except on a tie at 1.
            candidates = candidates.OrderByDescending(e => Random.value + (usedEnemies.Contains(e.ID) ? 0 : 1));
            // spawn first or random one
            Vector3 pos = room.grid.roomCenter;
            Enemy chosenEnemy = candidates.First();
            Enemy newEnemy = Object.Instantiate(chosenEnemy, pos, Quaternion.identity);
            SetEnem(room, newEnemy);
        }

        /// <summary>
        /// Links the enemy to its room and parents it under the room's child named "Enemies".
        /// </summary>
        void SetEnem(Room room, Enemy en)
        {
            Transform l = room.transform.FindChild("Enemies");
            en.enemyVars.room = room;
            en.transform.parent = l;
        }

        /// <summary>
        /// Chooses amount props at random with repeats allowed and hands them to
        /// PropPrefab.SetupProps for the room's grid. Rooms whose grid disables props, and empty
        /// prop lists, get none.
        /// </summary>
        public void SpawnProps(Room room, GameObject[] props, int amount)
        {
            if (room.grid.dontGenerateProps)
                return;
            GameObject[] propPrefabs = props.Where(e => e != null).ToArray();
            if (propPrefabs.Length > 0)
            {
                List<GameObject> chosenProps = new List<GameObject>();
                for (int i = 0; i < amount; i++)
                {
                    chosenProps.Add(propPrefabs[ERandom.RandInt(propPrefabs.Length)]);
                }
                PropPrefab.SetupProps(room.grid, chosenProps.ToArray());
            }
        }

        /// <summary>
        /// Grid (x, y) maps to world (x, 0, y) scaled, e.g. (2, 3) with distance 10 gives (20, 0,
        /// 30).
        /// </summary>
        Vector3 GridV2toRoomPosition(Vector2 v2)
        {
            return new Vector3(v2.x, 0, v2.y) * roomPlacementDistance;
        }

        /// <summary>
        /// Uses the given component or the first one found in the scene.
        /// </summary>
        public static void Init(MapRandomGeneration rg = null)
        {
            MapRandomGeneration mrg = rg ?? Object.FindObjectOfType<MapRandomGeneration>();
            if (mrg != null && mrg.alwaysUseThisForGeneration)
            {
                if (mrg.tileSets.Where(r => r != null).Count() > 0)
                {
                    mrg.Create();
                }
            }
        }
    }
}
