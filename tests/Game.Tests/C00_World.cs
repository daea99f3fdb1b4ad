using System;
using System.Linq;
using NsMap;
using UnityEngine;
using Object = UnityEngine.Object;

// Drives the C (world and items) tests: the first level reached from the main menu, the player put by a room's object
// (as after a walk there) and the rooms switched by the game's own Room.EnterRoom / LeaveRoom.
public static class World
{
	public static Player player { get { return Player.inst; } }

	public static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

	/// <summary>
	/// Quest rooms are left out because a quest room can have the same room type; First throws when
	/// no room matches.
	/// </summary>
	public static Room RoomOf(enRoomType type) { return All<Room>().First(r => r.roomType == type && !(r is QuestRoom)); }

	// Leaves the active room for the given one (as a waypoint does), closes its dialogs and waits out the entry stun.
	public static Room Enter(Room room)
	{
		Room old = GameC.activeRoom;
		// The player is moved before EnterRoom, so the player stands inside the room as it is
		// entered.
		player.pos = room.grid.roomCenter;
		room.EnterRoom();
		// The old room is left after the new one is entered, and not at all when it is the same
		// room.
		if (old != room) old.LeaveRoom();
		Ready();
		return room;
	}

	// Runs frames until no dialog is open and the player can act.
	public static void Ready()
	{
		Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return);
		// This waits up to 120 frames for the entry stun, the ability delay and any cast to end.
		Play.StepUntil(() => !player.buffManager.stunned && player.abilityUseDelay <= 0 && !player.skillManager.CastingSkill(), 120);
		EngineHost.Frames(2);
	}

	// Puts the player 2 units west of a point, runs a frame, and returns the interaction prompt drawn (or null).
	public static string StandBy(Vector3 point)
	{
		// Two units is in reach, while the 4 units used in C3 are not.
		player.pos = point + new Vector3(-2, 0, 0);
		EngineHost.Frames(2);
		return EngineHost.ScreenTexts().FirstOrDefault(t => t.Contains("Press F: "));
	}

	public static void PressF()
	{
		EngineHost.Press(KeyCode.F);
		EngineHost.Frames(2);
	}
}
