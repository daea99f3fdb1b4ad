using System.Linq;
using NsGUI;
using UnityEngine;
using Xunit;

// Steps the A tests share, through the game's own code as a player takes them.
public static class AFlow
{
	/// <summary>
	/// The scene name alone is not enough: the level counts as entered only once GameC has an
	/// active room.
	/// </summary>
	public static bool InLevel() { return Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom; }

	// From a click on the main menu into the level, its start dialog closed.
	public static void IntoLevel(string button)
	{
		EngineHost.Click(button);
		// Return is pressed while stepping, to submit any story page or dialog on the way, for at
		// most 900 frames.
		Assert.True(Play.StepUntil(InLevel, 900, KeyCode.Return));
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		EngineHost.Frames(15);   // the player's start stun wears off
	}

	// F11, then the testing tools' "Teleport to boss room"; the boss's dialog closed. The boss.
	public static Enemy ToBossRoom()
	{
		EngineHost.Press(KeyCode.F11);
		// One step so the game reads F11 and shows the testing tools before the click looks for
		// them.
		EngineHost.Step();
		EngineHost.Click("Tools");
		EngineHost.Frames(2);
		EngineHost.Click("Teleport to boss room");
		// Waiting for the dialog to open first, so that the next wait cannot pass before it has
		// opened.
		Assert.True(Play.StepUntil(() => DialogC.inst.dialogOn, 60));
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		// First throws if the room holds no boss.
		return Object.FindObjectsOfType<Enemy>().First(e => e.enemyVars.isBoss);
	}

	// The main menu's canvas (SmallMenu, under _GameControl, is a MainMenu too).
	public static MainMenu UiMenu() { return System.Array.Find(Object.FindObjectsOfType<MainMenu>(), m => !(m is SmallMenu)); }
}
