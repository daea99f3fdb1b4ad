using System.Linq;
using NsGear;
using NsMap;
using UnityEngine;
using Xunit;

// C7: the player's slash breaks the start room's loot crate (which drops its boots) and the trap hall's bone pile
// and cracked wall (which leaves its fragments).
public class C07_DestroyableTests
{
	[Fact]
	public void SlashesBreakTheCrateTheBonePileAndTheWall()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		// The start level holds a single crate.
		DestroyableObject crate = World.All<DestroyableObject>().Single();
		Boots boots = crate.gearManager.equippedBoots;
		Assert.Equal(Item.enGearStatus.equipped, boots.gearStatus);
		Slash(crate);
		Assert.False(crate.alive);
		Assert.Equal("Dead", crate.tag);
		Assert.Equal(Item.enGearStatus.ground, boots.gearStatus);
		Assert.True(boots.CanBeInteractedWith);

		World.Enter(World.All<Room>().Single(r => r.name.StartsWith("Trap Hall")));
		DestroyableDebris bones = World.All<DestroyableDebris>().Single();
		Slash(bones);
		// The debris is removed within 10 frames of being hit.
		EngineHost.Frames(10);
		Assert.False(bones);

		DestroyableWall wall = World.All<DestroyableWall>().Single();
		Assert.Equal("Destroyable", wall.tag);
		Slash(wall);
		EngineHost.Frames(2);
		Assert.False(wall);
		Assert.Contains(World.All<Transform>(), t => t.name.StartsWith("Wall Fragments"));
	}

	// Stands the player just west of the target, facing it, and slashes (key 1) until it has taken damage.
	static void Slash(DamageableObject target)
	{
		Player p = Player.inst;
		float before = target.health.amount;
		p.pos = target.pos + new Vector3(-1.2f, 0, 0);
		// y is kept at 0 so the player stays on the floor whatever the target's height.
		p.pos = new Vector3(p.pos.x, 0, p.pos.z);
		// Holding D for one frame turns the player toward +x, toward the target.
		EngineHost.SetKey(KeyCode.D, true);
		EngineHost.Frames(1);
		EngineHost.SetKey(KeyCode.D, false);
		// Key 1 is only pressed once the skill is ready and no cast is running.
		Play.StepUntil(() => !p.skillManager.skillList[0].onCooldown && !p.skillManager.CastingSkill(), 60);
		EngineHost.Press(KeyCode.Alpha1);
		// The target may be destroyed before its health can be read.
		Assert.True(Play.StepUntil(() => !target || target.health.amount < before, 60));
	}
}
