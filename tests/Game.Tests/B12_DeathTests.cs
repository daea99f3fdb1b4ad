using System.Linq;
using NsGear;
using UnityEngine;
using Xunit;

// B12: an enemy at 0 health dies: it drops an item, the score and karma rise, its ID is counted as defeated; the
// corpse, tagged Dead, is removed when the next room is entered.
public class B12_DeathTests
{
	[Fact]
	public void AKilledEnemyDropsScoresAndItsCorpseGoesOnTheNextRoom()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Rooms.Shield();
		Assert.Equal(enDifficulty.Normal, SettingManager.inst.settings.difficulty);
		Enemy guard = Fight.Foe(Host.Content.skeletonGuard, Fight.player.transform.forward * 3f);
		// Score and karma are captured before the kill, so only this kill's gain is measured.
		int score = GameC.inst.score, karma = GameC.inst.karma;

		Fight.Kill(guard);
		Assert.False(guard.alive);
		Assert.Equal("Dead", guard.tag);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Gear>(), g => g.itemName == "Short Sword" && g.gearStatus == Item.enGearStatus.ground);
		Assert.Equal(score + 6, GameC.inst.score);               // (2 + 3 × chapter 1) × 1.25 on Normal
		Assert.Equal(karma + 1, GameC.inst.karma);
		Assert.Contains(803, GameC.inst.defeatedEnemyIDs);

		// Thirty frames pass to show that time alone does not remove the corpse.
		EngineHost.Frames(30);
		Assert.True(guard);                                      // the corpse stays in its room
		Rooms.Enter(Rooms.Named("Hall of the Dead"));
		Assert.False(guard);
		// The destroyed corpse must no longer be a RoomEnter handler.
		Assert.DoesNotContain(Room.RoomEnter.GetInvocationList(), h => h.Target == (object)guard);
	}
}
