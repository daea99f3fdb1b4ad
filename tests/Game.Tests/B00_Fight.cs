using System;
using System.Linq;
using NsMap;
using NsSkill;
using UnityEngine;

// Drives the B (combat) tests as a player does: the menu's Settings pick a character, "Choose level..." starts
// chapter 1; enemies are put in the active room by the game's own Enemy.Spawn; keys are pressed frame by frame.
public static class Fight
{
	public static Player player { get { return Player.inst; } }

	// MenuScreen: Settings → the character → Return to Main → Choose level... → Level 1; then into the level, dialog closed.
	public static void IntoLevelAs(string character)
	{
		Play.Start();
		EngineHost.Frames(10);
		foreach (string click in new[] { "Settings", character, "Return to Main", "Choose level...", "Level 1 - Karak Magar" })
		{
			EngineHost.Click(click);
			EngineHost.Frames(10);
		}
		// Return is pressed throughout to pass loading and dialogs; the first room must be active,
		// not just the scene loaded.
		if (!Play.StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom, 900, KeyCode.Return)
			|| !Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return))
			throw new Exception("the first level was not reached");
		Ready();
		// A mismatch means the Settings clicks did not pick the character.
		if (player.entityName != character) throw new Exception("playing " + player.entityName);
	}

	// Runs frames until the player can act (the room-entry stun and the skill-use delay are over, no skill cast).
	public static void Ready()
	{
		Play.StepUntil(() => !player.buffManager.stunned && player.abilityUseDelay <= 0 && !player.skillManager.CastingSkill(), 120);
		EngineHost.Frames(2);
	}

	// An enemy put in the active room at an offset from the player, facing it.
	public static Enemy Foe(Enemy prefab, Vector3 offset)
	{
		// LookRotation(-offset) turns the enemy toward the player, so the offset must not be zero;
		// one step lets the new enemy's Start run.
		Enemy e = Enemy.Spawn(prefab, player.pos + offset, Quaternion.LookRotation(-offset), GameC.activeRoom);
		EngineHost.Step();
		return e;
	}

	// Presses a skill key (1..6) and runs the frames given.
	public static void Cast(int key, int frames = 1)
	{
		// KeyCode.Alpha1 to Alpha6 directly follow Alpha0, so key 1 maps to Alpha1.
		EngineHost.Press(KeyCode.Alpha0 + key);
		EngineHost.Frames(frames);
	}

	public static Skill Skill(Entity e, string name)
	{
		// Looks in the skill list and in child components; the null check skips empty slots. First
		// throws if no skill has the name.
		return e.skillManager.skillList.Concat(e.GetComponentsInChildren<Skill>()).First(s => s && s.skillName == name);
	}

	public static void Kill(Entity e)
	{
		// The entity is its own attacker; 9999 is more health than anything in these tests has.
		e.DoDamage(e, 9999, enAttackType.reaction);
		EngineHost.Frames(2);
	}
}

public static class FightExt
{
	// Waits until the skill in the key's slot is off cooldown and the player can act, then presses the key.
	public static Skill CastWhenReady(int key, int frames = 1)
	{
		// Key 1 is slot 0.
		Skill s = Fight.player.skillManager.skillList[key - 1];
		Play.StepUntil(() => !s.onCooldown && !Fight.player.skillManager.CastingSkill(), 300);
		Fight.Ready();
		Fight.Cast(key, frames);
		return s;
	}
}

public static class Rooms
{
	public static Room Named(string name) { return UnityEngine.Object.FindObjectsOfType<Room>().First(r => r.roomName == name); }
	public static Room OfType(enRoomType type) { return UnityEngine.Object.FindObjectsOfType<Room>().First(r => r.roomType == type); }

	// What a waypoint does (Waypoint.OnTriggerEnter): the player to the room, the room entered, the old one left.
	public static void Enter(Room room)
	{
		Room old = GameC.activeRoom;
		Fight.player.transform.position = room.grid.roomCenter + Vector3.up * 0.1f;
		// The new room is entered before the old one is left, as the waypoint does it.
		room.EnterRoom();
		old.LeaveRoom();
		Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return);
		EngineHost.Frames(2);
	}

	// Keeps the player from harm (damage taken × 0) while enemies act around it.
	public static void Shield()
	{
		// The fifth modifier is damage taken; B4 uses the same slot to halve damage.
		Fight.player.buffManager.AddBuff(new GenericModifierBuff(new BuffModifiers(1, 1, 1, 1, 0, 1, 1, 1), true));
	}
}
