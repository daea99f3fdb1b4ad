using System.Linq;
using UnityEngine;
using Xunit;

// D8: effects (Effect.Create) appear under "Effects" and go when their particles are done; lights (LightControl,
// LightEffect) follow the brightness setting.
public class D8_EffectsTests
{
	[Fact]
	public void EffectsComeAndGoAndLightsFollowTheBrightness()
	{
		Walk.IntoLevel();
		Player p = Player.inst;
		Light main = Object.FindObjectsOfType<LightControl>().Single(l => l.isMainLight).GetComponent<Light>();
		Light head = p.GetComponentInChildren<LightControl>().GetComponent<Light>();
		float g = SettingManager.inst.settings.gammaCorrection;
		// The third argument is decimal places; with g at 0.5 the main light is 1.4 and the head
		// light 1.75.
		Assert.Equal(0.4f + 2 * g, main.intensity, 3);
		Assert.Equal(1f + 1.5f * g, head.intensity, 3);

		// The in-game menu's brightness slider.
		EngineHost.Press(KeyCode.Backspace);
		EngineHost.Frames(1);
		EngineHost.Click("Settings");
		EngineHost.Frames(1);
		Assert.True(EngineHost.Slide("Brightness", 0.8f));
		EngineHost.Frames(1);
		// At 0.8 the main light is 2.0 and the head light 2.2.
		Assert.Equal(0.4f + 2 * 0.8f, main.intensity, 3);
		Assert.Equal(1f + 1.5f * 0.8f, head.intensity, 3);
		EngineHost.Press(KeyCode.Escape);
		EngineHost.Frames(2);

		// A hit makes the damage effect; the potion its light, scaled by the brightness; both go once done.
		p.DoDamage(p, 40, enAttackType.reaction);
		EngineHost.Frames(1);
		Transform effects = GameObject.Find("Effects").transform;
		Assert.Contains(effects.Cast<Transform>(), t => t.name == "Damage taken effect(Clone)");
		Walk.Ready();
		EngineHost.Press(KeyCode.Q);
		EngineHost.Frames(2);
		Transform heal = effects.Cast<Transform>().Single(t => t.name == "Healing Light(Clone)");
		Assert.NotNull(heal.GetComponent<LightControl>());
		// The potion light is twice the head formula: 2 × 2.2 = 4.4.
		Assert.Equal(2f * (1f + 1.5f * 0.8f), heal.GetComponent<Light>().intensity, 3);
		EngineHost.Frames(40);
		// A destroyed Unity object compares as false, so this checks the light was removed.
		Assert.False(heal);
		Assert.Empty(effects.Cast<Transform>());
	}
}
