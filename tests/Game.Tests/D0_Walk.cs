using System;
using System.Collections.Generic;
using System.Linq;
using NsMap;
using UnityEngine;

// Drives the D tests through a random level as a player does: into the first level, from room to room by stepping
// onto the waypoints (their triggers move the player), clearing a room that can't be left by hitting its enemies.
public static class Walk
{
	// Into chapter 1's first level, its dialog closed and the room-entry stun over.
	public static void IntoLevel()
	{
		Play.IntoFirstLevel();
		Ready();
	}

	public static void Ready()
	{
		// The result is not checked: a player still stunned after 60 frames is left as is.
		Play.StepUntil(() => !Player.inst.buffManager.stunned && Player.inst.abilityUseDelay <= 0, 60);
		EngineHost.Frames(2);
	}

	public static Room Room(Func<Room, bool> which)
	{
		// MapGUI's rooms are added since FindObjectsOfType skips inactive objects; the r check
		// drops destroyed rooms.
		return UnityEngine.Object.FindObjectsOfType<Room>().Concat(MapGUI.inst.rooms).First(r => r && which(r));
	}

	// Submits through the open dialogs.
	public static void CloseDialogs()
	{
		if (!Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return)) throw new Exception("a dialog stays open");
		EngineHost.Frames(2);
	}

	// From room to room into target, around the rooms to avoid (other than target); each room on the way is cleared.
	public static void To(Room target, params Room[] avoid)
	{
		Into(target, avoid);
		CloseDialogs();
		Ready();
	}

	// As To, but the dialogs that open on entering target are left open.
	public static void Into(Room target, params Room[] avoid)
	{
		while (GameC.activeRoom != target)
		{
			Room from = GameC.activeRoom;
			Waypoint step = FirstStep(from, target, avoid);
			EngineHost.Frames(16);   // the room checks every 0.5 s whether it can be left
			if (!from.canLeave) Clear(from);
			Player.inst.transform.position = from.grid.roomCenter;   // off any waypoint, then onto this one
			EngineHost.Frames(2);
			Player.inst.transform.position = step.transform.position;
			if (!Play.StepUntil(() => GameC.activeRoom != from, 60)) throw new Exception("the waypoint to " + step.targetWayPoint.room.name + " did not take the player");
			if (GameC.activeRoom == target) break;
			CloseDialogs();
			Ready();
		}
	}

	static Waypoint FirstStep(Room from, Room target, Room[] avoid)
	{
		// Breadth-first search: via holds, for each reached room, the waypoint that led into it.
		var via = new Dictionary<Room, Waypoint> { { from, null } };
		var queue = new Queue<Room>(new[] { from });
		while (queue.Count > 0)
		{
			Room r = queue.Dequeue();
			// Rooms to avoid are never passed through, but target itself may be entered.
			foreach (Waypoint w in r.wayPoints)
				if (w && w.targetWayPoint && !via.ContainsKey(w.targetWayPoint.room) && (w.targetWayPoint.room == target || !avoid.Contains(w.targetWayPoint.room)))
				{
					via[w.targetWayPoint.room] = w;
					queue.Enqueue(w.targetWayPoint.room);
				}
		}
		// If avoiding rooms leaves no way, search again with none avoided.
		if (!via.ContainsKey(target)) return avoid.Length > 0 ? FirstStep(from, target, new Room[0]) : throw new Exception("no way to " + target.name);
		Waypoint step = via[target];
		while (step.room != from) step = via[step.room];
		return step;
	}

	// The player hits each enemy of the room until the room can be left.
	public static void Clear(Room room)
	{
		// At most 10 rounds of hits, each waiting up to 30 frames.
		for (int i = 0; i < 10 && !room.canLeave; i++)
		{
			// Copied, since deaths can change the list while it is walked.
			foreach (Enemy e in room.roomEnemies.ToArray())
				if (e && e.alive && e.tag == "Enemy") Player.inst.DoDamage(e, 9999, enAttackType.melee);
			Play.StepUntil(() => room.canLeave, 30);
		}
		if (!room.canLeave) throw new Exception(room.name + " was not cleared");
		EngineHost.Frames(16);   // the room pays its loot (and says it is cleared) on its next 0.5 s check
		CloseDialogs();
	}

	// The player stands beside a thing (within interact range), then presses F.
	public static void Interact(Component thing)
	{
		// One unit behind on z, within interact range.
		Player.inst.transform.position = thing.transform.position + new Vector3(0, 0, -1);
		EngineHost.Frames(2);
		EngineHost.Press(KeyCode.F);
		EngineHost.Frames(2);
	}
}
