using System.Linq;
using NsGUI;
using UnityEngine;
using Xunit;

// B13: when the last enemy of a room dies, the room can be left, its loot (× the multipliers, rounded at random) is
// paid with "+N gold  +N essence  +N exp", the player heals a quarter, its gates open; in the boss room the
// level-cleared message shows.
public class B13_RoomClearTests
{
	[Fact]
	public void ClearingARoomPaysItsLootHealsOpensTheGateAndTheBossRoomSaysCleared()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Rooms.Shield();
		Player p = Fight.player;
		Room hall = Rooms.Named("Hall of the Dead");
		Rooms.Enter(hall);
		Transform wing = hall.GetComponentInChildren<LevelChangeGate>().movingPartRight;
		Vector3 closed = wing.position;
		p.health.Set(50);
		GameC.inst.lootGainMultipliers.experience = 0;         // (no level up here: B14)
		float gold = p.loot.money;
		// The list is copied because killing changes roomEnemies: the necromancer's death raises a
		// skeleton.
		foreach (Enemy e in hall.roomEnemies.ToArray()) Fight.Kill(e);
		// This second pass kills the skeletons added by the first one.
		foreach (Enemy e in hall.roomEnemies.Where(e => e.alive).ToArray()) Fight.Kill(e);   // the necromancer's skeleton
		Assert.True(hall.canLeave);
		Assert.True(Play.StepUntil(() => p.loot.money > gold, 20));  // Room.Update pays within half a second
		// One more frame lets the payment text be drawn.
		EngineHost.Frames(1);
		Loot l = hall.roomLoot;                                  // the sum of its enemies' loot, × 1, exp × 0
		Assert.True(l.money >= 15);
		// Only the gold and essence parts are matched, since experience is 0 here.
		string paid = string.Format("+{0} gold  +{1} essence  ", l.money, l.essence);
		Assert.True(EngineHost.ScreenTexts().Contains(paid), paid + " / " + string.Join("|", EngineHost.ScreenTexts()));
		Assert.Equal(gold + l.money, p.loot.money);
		Assert.InRange(p.health.amount, 75, 78);                // 50 + a quarter of 100 (and regeneration)
		EngineHost.Frames(60);                                   // the gate's wings slide 2 apart
		Assert.Equal(closed.x + 2, wing.position.x, 2);

		Room boss = Rooms.OfType(enRoomType.boss);
		Rooms.Enter(boss);
		Assert.False(boss.canLeave);
		foreach (Enemy e in boss.roomEnemies.ToArray()) Fight.Kill(e);
		Assert.True(Play.StepUntil(() => UnityEngine.Object.FindObjectOfType<LevelClearedMessage>(), 20));
	}

	[Fact]
	public void LootMultipliersRoundAtRandomToTheNearIntegers()
	{
		Play.IntoFirstLevel();
		GameC.inst.lootGainMultipliers.money = 0.5f;
		GameC.inst.lootGainMultipliers.experience = 0;
		Player p = Fight.player;
		var gains = new System.Collections.Generic.List<int>();
		// Forty gains make both outcomes all but certain to appear; each is missed with a chance
		// of 0.5^40.
		for (int i = 0; i < 40; i++)
		{
			// Money is a float, so each gain is read as a whole number.
			int before = (int)p.loot.money;
			GameC.inst.GainLoot(new Loot(3));
			gains.Add((int)p.loot.money - before);
		}
		// 3 × 0.5 = 1.5, so each gain rounds to 1 or 2.
		Assert.Equal(new[] { 1, 2 }, gains.Distinct().OrderBy(g => g));   // 1.5 → 1 or 2, each about half the time
		Assert.InRange(gains.Average(), 1.25, 1.75);
		Assert.Equal(0, p.loot.experience);
	}
}
