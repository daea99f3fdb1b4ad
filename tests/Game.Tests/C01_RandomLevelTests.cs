/*
 * Checks the generated first level through four xUnit facts, each starting a fresh game with
 * Play.IntoFirstLevel. The first counts the rooms and their kinds and checks each room's tiles,
 * waypoints and enemies, plus the stocked merchant, shrine and book. The second checks that
 * waypoints link grid neighbours and that a rebuild with the same seed gives an equal Describe
 * text. The third runs generation with more special rooms than fit, and the fourth checks
 * CombineMeshes' uv on two 3-unit tiles.
 */
using System.Collections.Generic;
using System.Linq;
using NsGear;
using NsMap;
using UnityEngine;
using Xunit;

// C1: the first level of chapter 1 is the crypt's seeded random map, set up by SceneInitializer.
public class C01_RandomLevelTests
{
	[Fact]
	public void TheFirstLevelIsARandomMapWithEveryRoomKindStockedAndThePlayerAtTheStart()
	{
		Play.IntoFirstLevel();
		Room[] rooms = World.All<Room>();

		Assert.Equal(10, rooms.Length);
		foreach (enRoomType kind in new[] { enRoomType.entrance, enRoomType.boss, enRoomType.outPost, enRoomType.shrine, enRoomType.special, enRoomType.basicEnemyRoom })
			Assert.Contains(rooms, r => r.roomType == kind);
		Assert.Contains(rooms, r => r is QuestRoom);
		foreach (Room r in rooms)
		{
			Assert.NotEmpty(r.grid.floorTiles);
			Assert.NotEmpty(r.grid.wallTiles);
			// Every room must own exactly four of its own waypoints, one per direction index 0 to
			// 3 as the neighbour test below reads them; the w && check skips destroyed ones.
			Assert.Equal(4, r.wayPoints.Count(w => w && w.room == r));
			// Since && binds tighter than ||, this reads as (a basic enemy room that is not a
			// QuestRoom) or the boss room.
			if (r.roomType == enRoomType.basicEnemyRoom && !(r is QuestRoom) || r.roomType == enRoomType.boss) Assert.Contains(r.roomEnemies, e => e.tag == "Enemy");
			if (r.roomType == enRoomType.entrance || r.roomType == enRoomType.outPost || r.roomType == enRoomType.shrine) Assert.DoesNotContain(r.roomEnemies, e => e.tag == "Enemy");
		}
		Assert.True(World.RoomOf(enRoomType.boss).isBossRoom);

		// The merchant stands among the outpost's (inactive) enemies, with the chapter's stock.
		Vendor vendor = World.RoomOf(enRoomType.outPost).enemyParent.Cast<Transform>().Select(t => t.GetComponent<Vendor>()).Single(v => v);
		Assert.NotEmpty(vendor.itemList);
		Assert.Same(World.RoomOf(enRoomType.outPost), vendor.ent.enemyVars.room);
		Shrine shrine = World.All<Shrine>().Single();
		Assert.Equal(2, shrine.buyableBuffs.Length);
		Assert.Equal(new[] { "Dragon's Fang" }, shrine.shrineGears.Select(g => g.itemName));
		Assert.Same(World.RoomOf(enRoomType.shrine), Room.RoomContainingPoint(shrine.pos));
		Assert.Same(SceneInitializer.currentLevelStuff.randomMap.bookPrefab.dialog, World.RoomOf(enRoomType.outPost).transform.Find("Props/Book").GetComponent<Book>().dialog);

		Room start = World.RoomOf(enRoomType.entrance);
		Assert.Same(start, GameC.activeRoom);
		Assert.Same(start, Room.RoomContainingPoint(Player.inst.pos));
		Assert.True(start.roomIsActive && start.canLeave);
		// Only the entrance may be active when the level starts.
		Assert.True(rooms.Where(r => r != start).All(r => !r.roomIsActive));
	}

	[Fact]
	public void WaypointsJoinGridNeighboursAndTheSameSeedRebuildsTheSameMap()
	{
		Play.IntoFirstLevel();
		foreach (Room r in World.All<Room>())
			for (int i = 0; i < 4; i++)
			{
				Waypoint w = r.wayPoints[i];
				// A neighbour sits 45 units away in direction i; the 0.1 tolerance absorbs float
				// error in the positions.
				Room neighbour = World.All<Room>().FirstOrDefault(n => (n.pos - (r.pos + VectorUtility.DirFromIndex(i) * 45)).magnitude < 0.1f);
				if (!neighbour) { Assert.Null(w.targetWayPoint); continue; }
				// Index (i + 2) % 4 is the facing waypoint, for example 1 pairs with 3 and 3 with
				// 1, and an edge room's outward waypoint stays unlinked.
				Assert.Same(neighbour.wayPoints[(i + 2) % 4], w.targetWayPoint);
				// Links must run both ways.
				Assert.Same(w, w.targetWayPoint.targetWayPoint);
			}

		string map = Describe();
		int seed = GameC.inst.currentLevelSeed;
		GameC.inst.NextLevel(true);
		// Polls up to 600 frames, pressing Return through any dialog, until the scene, an active
		// room and all 10 rooms are back.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom && World.All<Room>().Length == 10, 600, KeyCode.Return));
		Assert.Equal(seed, GameC.inst.currentLevelSeed);
		Assert.Equal(map, Describe());
	}

	[Fact]
	public void AGridWithNoPlaceForEverySpecialRoomStillMakesTheLevel()
	{
		Play.IntoFirstLevel();
		MapRandomGeneration crypt = SceneInitializer.currentLevelStuff.randomMap;
		// Six rooms asking for six copies of one special prefab leave the generator no place for
		// all of them; the level must still get a boss and start at the entrance.
		crypt.roomAmount = 6;
		crypt.specialRoomPrefabs = Enumerable.Repeat(crypt.specialRoomPrefabs[0], 6).ToArray();
		crypt.specialRoomAmount = new IntWithRange { baseValue = 6 };
		GameC.inst.NextLevel(true);
		// Waiting for the LoadingScreen first keeps the next wait from passing on the level that
		// is still loaded.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "LoadingScreen", 300));
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom, 600, KeyCode.Return));
		Assert.Contains(World.All<Room>(), r => r.roomType == enRoomType.boss);
		Assert.Same(World.RoomOf(enRoomType.entrance), GameC.activeRoom);
	}

	[Fact]
	public void CombinedFloorTilesGiveASharedVertexTheUvOfEachTilesCorner()
	{
		Play.Start();
		GameObject floor = new GameObject("Floor");
		Material stone = new Material();
		for (int i = 0; i < 2; i++)
		{
			GameObject tile = new GameObject("Tile");
			tile.AddComponent<MeshFilter>();
			tile.AddComponent<MeshRenderer>().sharedMaterial = stone;
			tile.transform.parent = floor.transform;
			tile.transform.localPosition = new Vector3(3 * i, 0, 0);
		}
		floor.AddComponent<CombineMeshes>();
		EngineHost.Frames(1);
		Mesh mesh = floor.GetComponent<MeshFilter>().mesh;
		Assert.Equal(6, mesh.vertices.Length);
		// The uv is x / 3 + 0.5 and z / 3 + 0.5. A vertex at x = 1.5, shared by both tiles, maps
		// to u = 1.0, and one at x = 4.5 maps to u = 2.0.
		for (int i = 0; i < 6; i++)   // a tile 3 wide spans one repeat of the texture
			Assert.Equal(new Vector2(mesh.vertices[i].x / 3 + 0.5f, mesh.vertices[i].z / 3 + 0.5f), mesh.uv[i]);
	}

	// Each room: position, kind, floor and wall tile positions, which waypoints lead out, the enemies.
	static string Describe()
	{
		// Sorting rooms, tiles and enemy names makes the text independent of the order objects are
		// found in, so equal maps give equal strings.
		return string.Join("\n", World.All<Room>().OrderBy(r => r.pos.x).ThenBy(r => r.pos.z).Select(r =>
			r.pos + " " + r.roomType + " " + r.GetType().Name
			+ " floor " + string.Join(";", r.grid.floorTiles.Select(t => t.position).OrderBy(p => p.x).ThenBy(p => p.z))
			+ " walls " + r.grid.wallTiles.Length
			+ " links " + string.Join("", r.wayPoints.Select(w => w.targetWayPoint ? "1" : "0"))
			+ " enemies " + string.Join(",", r.roomEnemies.Select(e => e.entityName).OrderBy(n => n))));
	}
}
