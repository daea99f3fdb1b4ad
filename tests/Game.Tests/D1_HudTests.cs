using System.Linq;
using NsGUI;
using NsMap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// D1: PlayerGUI's bars, skill icons (tooltip, cooldown) and status texts; enemy health bars and the boss bar;
// floating texts.
public class D1_HudTests
{
	[Fact]
	public void HudShowsThePlayerTheSkillsTheEnemiesAndTheBoss()
	{
		Walk.IntoLevel();
		PlayerGUI hud = GameC.inst.GetComponentInChildren<PlayerGUI>();
		Player p = Player.inst;
		Assert.True(hud.GetComponent<Canvas>().enabled);
		// Slider at 1: full health.
		Assert.Equal(1f, hud.health.value);
		// Level 1's bar ends at 10 experience.
		Assert.Equal("10/10", hud.manaText.text);
		Assert.Equal("2", hud.potionText.text);
		Assert.Equal("Level 1\nExperience 0/10", hud.experienceText.text);

		// The first skill icon: its tooltip on hover, its cooldown after a cast.
		Assert.Same(p.skillManager.skillList[0], hud.skillRects[0].skill);
		Assert.True(EngineHost.Hover("Skill 1"));
		EngineHost.Frames(1);
		Assert.Contains(EngineHost.ScreenTexts(), t => t.StartsWith("Slash\n"));
		Image cooldown = hud.skillRects[0].transform.Find("Cooldown").GetComponent<Image>();
		Assert.False(cooldown.enabled);
		EngineHost.Press(KeyCode.Alpha1);
		// The cooldown shade must appear within 40 frames of the cast.
		Assert.True(Play.StepUntil(() => cooldown.enabled, 40));

		// An enemy room: each enemy's bar shows; a hit floats its damage and moves the bar.
		Room room = Walk.Room(r => r.roomType == enRoomType.basicEnemyRoom && !(r is QuestRoom));
		Walk.To(room);
		Enemy e = room.roomEnemies.First();
		Assert.True(e.enemyVars.healthBar.GetComponent<Canvas>().enabled);
		Assert.Contains("Enemy health", EngineHost.ScreenTexts());
		p.DoDamage(e, 7, enAttackType.melee);
		EngineHost.Frames(2);
		Assert.Contains("-7", EngineHost.ScreenTexts());
		// The hit must lower the bar below full.
		Assert.True(e.enemyVars.healthBar.hpSlider.value < 1f);
		// Dead, its bar goes.
		p.DoDamage(e, 9999, enAttackType.melee);
		EngineHost.Frames(3);
		// Destroyed objects compare false in Unity.
		Assert.False(e.enemyVars.healthBar);

		// The boss: its bar on the screen's top, named, in the boss room (the testing tools' teleport).
		Walk.Clear(room);
		// F11 opens the testing tools.
		EngineHost.Press(KeyCode.F11);
		EngineHost.Frames(2);
		EngineHost.Click("Tools");
		EngineHost.Frames(1);
		EngineHost.Click("Teleport to boss room");
		EngineHost.Frames(2);
		Walk.CloseDialogs();
		Enemy boss = GameC.activeRoom.roomEnemies.First(b => b.enemyVars.isBoss);
		Assert.NotNull(boss.GetComponent<BossHealthBar>());
		// Reads as the name, a space, then current over max health.
		Assert.Contains(EngineHost.ScreenTexts(), t => t.StartsWith(boss.entityName + " ") && t.EndsWith("/" + (int)boss.maxHealth));
	}
}
