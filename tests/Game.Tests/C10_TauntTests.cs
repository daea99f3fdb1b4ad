using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// C10: the trap hall's brawler stands neutral until taunted; then he fights and the room can't be left.
public class C10_TauntTests
{
	[Fact]
	public void TauntingTheBrawlerTurnsHimHostile()
	{
		Play.IntoFirstLevel();
		Room hall = World.Enter(World.All<Room>().Single(r => r.name.StartsWith("Trap Hall")));
		Player p = Player.inst;
		TauntableNPC npc = World.All<TauntableNPC>().Single();
		Assert.Equal("Neutral", npc.tag);
		Assert.True(hall.canLeave);

		Assert.Equal("Press F: Attack Brawler", World.StandBy(npc.pos));
		World.PressF();
		Assert.Equal("Enemy", npc.tag);
		// Taunted, he joins the room's enemies, which is what keeps the hall from being left
		// below.
		Assert.Contains(npc.ent, hall.roomEnemies);
		// Once hostile, he offers no interaction.
		Assert.False(npc.CanBeInteractedWith);
		float hp = p.health.amount;
		Assert.True(Play.StepUntil(() => p.health.amount < hp, 150));    // he swings at the player
		Assert.False(hall.canLeave);
	}
}
