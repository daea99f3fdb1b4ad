using System.Linq;
using NsPlayer;
using UnityEngine;
using Xunit;

// B1: the keyboard and mouse move and turn the player, who stops at the floor's edge; Left Ctrl sprints out of combat.
// B2: the best target is marked by itself; Tab cycles the room's enemies, keyboard skills aim at the one chosen; cancel clears.
public class B01_MoveAndTargetTests
{
	/// <summary>
	/// A point counts as floor if the Wall layer lies under it, cast from 1 above and reaching 5
	/// down.
	/// </summary>
	static bool OnFloor(Vector3 p) { return Physics.Raycast(p + Vector3.up, Vector3.down, 5f, LayerMask.GetMask("Wall")); }

	[Fact]
	public void KeysAndMouseMoveThePlayerWhoStopsAtTheFloorsEdge()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;

		Vector3 from = p.pos;
		EngineHost.SetKey(KeyCode.D, true);
		EngineHost.Frames(6);
		float walked = p.pos.x - from.x;
		// Six frames of D must move the player more than 0.5 along +x and turn it to face +x.
		Assert.True(walked > 0.5f);
		Assert.True(p.transform.forward.x > 0.9f);
		EngineHost.SetKey(KeyCode.LeftControl, true);                 // sprint: twice as far in as many frames
		from = p.pos;
		EngineHost.Frames(6);
		EngineHost.SetKey(KeyCode.LeftControl, false);
		// Twice as far is checked as more than 1.5 times the walked distance, a margin for frame
		// timing.
		Assert.True(p.pos.x - from.x > walked * 1.5f);
		EngineHost.Frames(300);                                       // on to the edge, where the floor ends
		EngineHost.SetKey(KeyCode.D, false);
		Assert.True(OnFloor(p.pos));
		// No floor 0.8 further right: the player stopped within 0.8 of the edge.
		Assert.False(OnFloor(p.pos + 0.8f * Vector3.right));
		float edge = p.pos.x;
		EngineHost.Frames(2);
		// With D held 300 frames and then released, two more frames must not move it (3 decimals).
		Assert.Equal(edge, p.pos.x, 3);
		p.RotateToPoint(p.pos);                                       // a point it stands on: it keeps its facing
		Assert.True(p.transform.forward.x > 0.9f);

		GameC.inst.playerControlType = PlayerControlType.mouse;      // mouse: hold the left button, walk to the pointer
		// The pointer at 20 % of the width, mid height; MousePosition gives the world point the
		// player must walk toward.
		EngineHost.SetMousePosition(new Vector3(Screen.width * 0.2f, Screen.height * 0.5f, 0));
		Vector3 goal = PlayerMouseControl.MousePosition();
		float dist = Vector3.Distance(p.pos, goal);
		EngineHost.SetKey(KeyCode.Mouse0, true);
		EngineHost.Frames(5);
		EngineHost.SetKey(KeyCode.Mouse0, false);
		// Five frames must close at least 0.5 of the gap.
		Assert.True(Vector3.Distance(p.pos, goal) < dist - 0.5f);
	}

	[Fact]
	public void TabCyclesTargetsTheMarkerFollowsSkillsAimCancelClears()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		Enemy a = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 2f + p.transform.right * 1.5f);
		Enemy b = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 2f - p.transform.right * 1.5f);
		EngineHost.Frames(1);
		Assert.Null(p.targeting.selectedTarget);                       // the automatic best target carries the marker
		// Only the marker's position tells which enemy is marked, so it is compared with both.
		Assert.Contains(p.targeting.targetingObj.transform.position, new[] { a.transform.position, b.transform.position });

		EngineHost.Press(KeyCode.Tab);
		EngineHost.Frames(2);
		Enemy first = (Enemy)p.targeting.selectedTarget;
		Assert.Contains(first, new[] { a, b });
		Assert.Equal(first.transform.position, p.targeting.targetingObj.transform.position);
		EngineHost.Press(KeyCode.Tab);
		EngineHost.Frames(2);
		Enemy second = (Enemy)p.targeting.selectedTarget;
		// With two enemies, the second Tab must pick the other one.
		Assert.NotSame(first, second);
		Assert.Equal(second.transform.position, p.targeting.targetingObj.transform.position);

		Fight.Cast(1, 2);                                             // Slash aims at the chosen one
		Assert.Same(second, p.skillManager.skillList[0].target);

		EngineHost.Press(KeyCode.Escape);
		EngineHost.Frames(1);
		Assert.Null(p.targeting.selectedTarget);

		p.skillManager.skillList[0] = null;                          // no first skill: Tab takes a room enemy
		EngineHost.Press(KeyCode.Tab);
		EngineHost.Frames(1);
		Assert.Contains(p.targeting.selectedTarget, new Entity[] { a, b });
		Rooms.Enter(Rooms.OfType(enRoomType.shrine));                // a room with no enemies: Tab clears the target left behind
		Fight.Ready();
		EngineHost.Press(KeyCode.Tab);
		EngineHost.Frames(1);
		Assert.Null(p.targeting.selectedTarget);
	}
}
