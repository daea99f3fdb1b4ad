using NsGUI;
using UnityEngine;
using Xunit;

// B14: after loot, Player.CheckLevelUp: each 5 + 5 × level experience makes a level, +50 max health, "!!! LEVEL UP !!!".
public class B14_LevelUpTests
{
	[Fact]
	public void ExperienceRaisesLevelsAndMaxHealth()
	{
		Play.IntoFirstLevel();
		Player p = Fight.player;
		// Nine is one short of the 10 (5 + 5 × 1) that level 1 needs.
		GameC.inst.GainLoot(new Loot(0, 0, 9));
		Assert.Equal(1, p.playerLevel);
		GameC.inst.GainLoot(new Loot(0, 0, 1));                    // 10: level 2
		EngineHost.Frames(2);
		Assert.Equal(2, p.playerLevel);
		Assert.Equal(150, p.health.max);
		Assert.Contains("!!! LEVEL UP !!!", EngineHost.ScreenTexts());
		// The remainder after level 2 is 0, and the next level needs 5 + 5 × 2 = 15.
		Assert.Contains("Level 2\nExperience 0/15", EngineHost.ScreenTexts());
		GameC.inst.GainLoot(new Loot(0, 0, 37));                   // 15 + 20 make two more, 2 left over
		Assert.Equal(4, p.playerLevel);
		// 150 + 2 × 50 = 250.
		Assert.Equal(250, p.health.max);
		Assert.Equal(2, p.loot.experience);
	}
}
