using System.Linq;
using UnityEngine;
using Xunit;

// B11: extra enemies: the Hall of the Dead's EnemySpawners on room init, its NemesisSpawner some seconds after the
// room is entered, the Necromancer's SpawnEnemy skill and SpawnOnDeath, the Skeleton Lord's BossPhase at half health;
// each new enemy is one of the room's and keeps it from being left.
public class B11_ExtraEnemiesTests
{
	/// <summary>
	/// Only live enemies with the ID are counted; destroyed entries fail the bool test and are
	/// skipped.
	/// </summary>
	static int Count(Room r, int id) { return r.roomEnemies.Count(e => e && e.alive && e.ID == id); }

	[Fact]
	public void SpawnersNemesisSummonsDeathSpawnAndBossPhaseAddEnemiesToTheRoom()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Rooms.Shield();
		Room hall = Rooms.Named("Hall of the Dead");
		Assert.Equal(new[] { 801, 802, 803 }, hall.roomEnemies.Select(e => e.ID).OrderBy(i => i));   // spawned on init
		Assert.False(hall.canLeave);

		Rooms.Enter(hall);
		Enemy necro = hall.roomEnemies.First(e => e.ID == 802);
		Assert.Equal(0, Count(hall, 804));
		Assert.True(Play.StepUntil(() => Count(hall, 1) > 0, 300));          // the necromancer raises a skeleton
		Assert.True(hall.roomEnemies.First(e => e.ID == 1).enemyVars.isSummoned);
		Assert.True(Play.StepUntil(() => Count(hall, 804) == 1, 300));       // the nemesis comes 10 s after entering
		// The count is taken just before the kill, which tells the death spawn apart from the
		// necromancer's earlier summons.
		int skeletons = Count(hall, 1);
		Fight.Kill(necro);                                                   // a skeleton rises from the necromancer
		Assert.Equal(skeletons + 1, Count(hall, 1));
		// After 20 frames the new enemies still keep the room from being left.
		EngineHost.Frames(20);
		Assert.False(hall.canLeave);

		Enemy lord = Fight.Foe(Host.Content.skeletonLordPrefab, Fight.player.transform.forward * 4f);
		NsSkill.BossPhase phase = lord.GetComponentInChildren<NsSkill.BossPhase>();   // phase gear: on with the phase, off below 30 %
		NsGear.Gear fang = Object.Instantiate(Host.Content.dragonFang);
		// The phase gear and its end threshold are set before any damage, so they are in place
		// when the phase starts.
		phase.gearsToEquip = new NsGear.Gear[] { fang };
		phase.endsOnHealth = 0.3f;
		Assert.DoesNotContain(lord.skillManager.skillList, s => s && s.skillName == "Raise Dead");
		// Taking 60 % off full health leaves 40 %, below half, which starts the second phase.
		Fight.player.DoDamage(lord, lord.health.max * 0.6f, enAttackType.basic);
		EngineHost.Frames(1);
		Assert.Contains("Rise, my servants!", EngineHost.ScreenTexts());     // the second phase: it raises skeletons
		Assert.Contains(lord.skillManager.skillList, s => s && s.skillName == "Raise Dead");
		Assert.Contains(fang, lord.gearManager.equippedGear);
		// A further 25 % leaves 15 %, below the 0.3 at which the phase gear comes off.
		Fight.player.DoDamage(lord, lord.health.max * 0.25f, enAttackType.basic);
		EngineHost.Frames(1);
		Assert.DoesNotContain(fang, lord.gearManager.equippedGear);
	}
}
