using System.Collections.Generic;
using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// C2: stepping on a waypoint takes the player to the linked room, only when the room can be left.
public class C02_WaypointTests
{
	[Fact]
	public void AWaypointMovesThePlayerOnlyOutOfARoomThatCanBeLeft()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Room start = GameC.activeRoom;
		Waypoint exit = start.wayPoints.First(w => w.targetWayPoint);
		Room next = exit.targetWayPoint.room;
		var entered = new List<Room>();
		Delegates.RoomEvent listen = r => entered.Add(r);
		// RoomEnter is static, so the listener is removed in finally even when an assert fails;
		// otherwise it would stay on for later tests.
		Room.RoomEnter += listen;
		try
		{
			Player.inst.pos = exit.transform.position;
			// Two frames are enough for the waypoint to move the player.
			EngineHost.Frames(2);
			Assert.Equal(new[] { next }, entered);
			Assert.Same(next, GameC.activeRoom);
			Assert.True(next.roomIsActive && next.visited);
			Assert.False(start.roomIsActive);
			Assert.Same(next, Room.RoomContainingPoint(Player.inst.pos));
			// The player lands within 0.5 of the linked waypoint.
			Assert.True((Player.inst.pos - exit.targetWayPoint.transform.position).magnitude < 0.5f);

			// A room whose enemies live can't be left: its waypoints do nothing.
			Room fight = World.Enter(World.All<Room>().First(r => r.roomType == enRoomType.basicEnemyRoom && r.roomEnemies.Any(e => e.tag == "Enemy") && r.wayPoints.Any(w => w.targetWayPoint)));
			// Twenty frames let canLeave turn false once the room's live enemies are counted.
			EngineHost.Frames(20);
			Assert.False(fight.canLeave);
			entered.Clear();
			Waypoint blocked = fight.wayPoints.First(w => w.targetWayPoint);
			Player.inst.pos = blocked.transform.position;
			// The test waits far longer than the 2 frames the working waypoint needed.
			EngineHost.Frames(30);
			Assert.Empty(entered);
			Assert.Same(fight, GameC.activeRoom);
		}
		finally { Room.RoomEnter -= listen; }
	}
}
