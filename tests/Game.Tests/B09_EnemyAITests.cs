using NsSkill;
using UnityEngine;
using Xunit;

// B9: Enemy.Actions → AIManager.DoWhatsBest: the aggro range grows by a third a second after the enemy appears or
// the room is entered; an aggroed enemy casts its best skill by priority, walks to its optimal distance (a caster
// that keeps away flees when too close), loses aggro some seconds after the target is out of range and walks home.
public class B09_EnemyAITests
{
	[Fact]
	public void AggroGrowsTheBestSkillIsCastEnemiesApproachFleeLoseAggroAndReturn()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		Enemy e = Fight.Foe(Host.Content.skeletonPrefab, p.transform.forward * 5f);
		Vector3 home = e.startPosition;
		Assert.False(e.enemyVars.aggro);
		EngineHost.Frames(30);                                    // after a second: range 2 of 6, the player 5 away
		// A third of 6 is 2 per second.
		Assert.InRange(e.enemyVars.currentAggroRange, 1.8f, 2.2f);
		Assert.False(e.enemyVars.aggro);
		// Range 5 is reached at 2.5 s, within the 60 frames given.
		Assert.True(Play.StepUntil(() => e.enemyVars.aggro, 60)); // at 5, after 2.5 seconds
		Assert.InRange(e.enemyVars.currentAggroRange, 4.8f, 5.3f);
		Assert.True(Play.StepUntil(() => Vector3.Distance(e.pos, p.pos) < 1.8f, 60));   // walks up to its melee range
		Assert.True(Play.StepUntil(() => e.skillManager.CastingSkill(), 60));

		e.moveSpeed = 0;                                          // held in place, the player 7 away: aggro lost after 8 s
		// The player is moved to 7 away along the line it stood on, beyond the aggro range of 6.
		p.pos = e.pos + (p.pos - e.pos).normalized * 7f;
		p.buffManager.AddBuff(new StunDebuff(null, 20, false));
		EngineHost.Frames(30);
		Assert.True(e.enemyVars.aggro);
		// 300 frames, 10 s, covers the 8 s before aggro is lost.
		Assert.True(Play.StepUntil(() => !e.enemyVars.aggro, 300));
		e.moveSpeed = 3;                                          // then it walks home
		Assert.True(Play.StepUntil(() => Vector3.Distance(e.pos, home) <= 2f, 200));

		Enemy mage = Fight.Foe(Host.Content.skeletonMage, p.transform.forward * 1.2f);
		AggroTools.GetAggro(mage, p);                              // the grip has the highest priority (4)
		EngineHost.Frames(1);
		Assert.Equal("Bone Grip", mage.skillManager.skillBeingCast.skillName);
		float near = Vector3.Distance(mage.pos, p.pos);
		// 0.9 × 5 = 4.5, and 0.8 × 4.5 = 3.6, so the mage must get beyond 3.5.
		Assert.True(Play.StepUntil(() => Vector3.Distance(mage.pos, p.pos) > 3.5f, 200));   // and flees to 0.8 × its optimal distance (0.9 × its shortest range, 5)
	}
}
