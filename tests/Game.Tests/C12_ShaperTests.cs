/*
 * Starts a level as the Shaper and casts its stance skills, checking that stanceIndex moves from 0
 * to 1 to 2. At each step it checks that the first three skill names swap and that the sword and
 * shield renderers follow the stance.
 */
using System.Linq;
using NsSkill;
using UnityEngine;
using Xunit;

// C12: the Shaper, chosen in the menu's settings, changes stance with its ChangeStance skills: its skill set swaps.
public class C12_ShaperTests
{
	[Fact]
	public void TheShapersStanceSkillsSwapItsSkillSet()
	{
		Fight.IntoLevelAs("Shaper");
		ShaperPlayer s = Assert.IsType<ShaperPlayer>(Player.inst);
		Assert.Equal(0, s.stanceIndex);
		Assert.Equal(new[] { "Fist", "Sword Stance", "Shield Stance" }, Names(s));
		Assert.False(s.sword.GetComponent<Renderer>().enabled);
		Assert.Equal("Worn Boots", s.gearManager.equippedBoots.itemName);
		Assert.Null(s.gearManager.equippedWeapon);

		Fight.Cast(2);
		// The switch is polled for up to 60 frames rather than asserted right after the cast.
		Assert.True(Play.StepUntil(() => s.stanceIndex == 1, 60));
		Assert.Equal(new[] { "Aether Cut", "Unarmed Stance", "Shield Stance" }, Names(s));
		Assert.True(s.sword.GetComponent<Renderer>().enabled);
		Assert.All(s.skillManager.skillList.Take(3), k => Assert.Same(s, k.owner));

		Fight.Ready();
		Fight.Cast(3);
		Assert.True(Play.StepUntil(() => s.stanceIndex == 2, 60));
		Assert.Equal(new[] { "Shield Bash", "Unarmed Stance", "Sword Stance" }, Names(s));
		Assert.False(s.sword.GetComponent<Renderer>().enabled);
		Assert.True(s.shield.GetComponent<Renderer>().enabled);
	}

	/// <summary>
	/// Only the first three skills are compared, the ones a stance change replaces.
	/// </summary>
	static string[] Names(Player p) { return p.skillManager.skillList.Take(3).Select(k => k.skillName).ToArray(); }
}
