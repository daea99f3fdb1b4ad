using NsSkill;
using UnityEngine;
using Xunit;

// B3's rules: a cast pays its mana and starts its cooldown and the global cooldown (half a second for the player);
// a skill on cooldown, or one that costs more mana than is left, does not cast (and takes nothing).
public class B03_SkillRuleTests
{
	[Fact]
	public void CooldownGlobalCooldownAndTooLittleManaStopACast()
	{
		Fight.IntoLevelAs("Mage");
		Player p = Fight.player;
		Skill bolt = p.skillManager.skillList[0], fan = p.skillManager.skillList[1], meteor = p.skillManager.skillList[2];
		// All three must be off cooldown so each cooldown read starts from the cast here.
		Play.StepUntil(() => !bolt.onCooldown && !fan.onCooldown && !meteor.onCooldown, 300);
		Fight.Ready();

		Fight.Cast(2, 1);
		Assert.True(fan.casting);
		// Precision 1: the remaining cooldown must round to 3.0.
		Assert.Equal(3f, fan.GetRemainingCd(false), 1);           // its own cooldown
		Assert.Equal(0.5f, bolt.GetRemainingCd(false), 1);        // the global cooldown on the others
		EngineHost.Frames(40);                                    // the cast is over, the fan still cools down
		Assert.False(p.skillManager.CastingSkill());
		float mana = p.mana.amount;
		Fight.Cast(2, 1);
		Assert.False(fan.casting);
		// A refused cast takes no mana; 0.1 leaves room for a frame's regeneration.
		Assert.InRange(p.mana.amount, mana, mana + 0.1f);

		Play.StepUntil(() => !meteor.onCooldown, 60);
		p.ChangeMana(-(p.mana.amount - 7));                       // 7 left, the meteor costs 8
		Fight.Cast(3, 1);
		Assert.False(meteor.casting);
		Assert.False(meteor.onCooldown);
		// Refused: no cost taken, no cooldown started; 0.3 above 7 for regeneration.
		Assert.InRange(p.mana.amount, 7, 7.3f);
		// 7 + 2 = 9, enough for the cost of 8.
		p.ChangeMana(2);                                          // enough: it casts
		Fight.Cast(3, 1);
		Assert.True(meteor.casting);

		Enemy foe = Fight.Foe(Host.Content.skeletonMage, p.transform.forward * 5f);   // an interrupted enemy keeps its long cooldown
		foe.buffManager.AddBuff(new StunDebuff(null, 100, false));
		Skill grip = Fight.Skill(foe, "Bone Grip");
		Play.StepUntil(() => !grip.onCooldown && !foe.skillManager.CastingSkill(), 300);
		// Interrupted right after it starts, the grip must still be cooling down for more than 5.
		Assert.True(foe.skillManager.UseSkill(grip, p) && grip.Interrupt());
		Assert.True(grip.GetRemainingCd(false) > 5, grip.GetRemainingCd(false).ToString());
	}
}
