using System;
using System.IO;
using NsMap;
using UnityEngine;

// Drives the game as the host runs it: a fresh start with its own data folder, frames, keys.
public static class Play
{
	public static string dataFolder;

	// The host's whole start (content, _GameControl, scenes, MenuScreen), saving into a new temp folder unless one is given.
	public static void Start(string folder = null)
	{
		// A new folder per run keeps earlier saves and screenshots out.
		dataFolder = folder ?? Path.Combine(Path.GetTempPath(), "descent-test-" + Guid.NewGuid().ToString("N"));
		// Set before Host.Game.Start so map generation draws from it.
		UnityEngine.Random.seed = 1;   // the same maps every run
		Host.Game.Start(dataFolder);
		EngineHost.Frames(2);
	}

	// Runs frames until done (at most the given number), pressing a key every other frame if asked.
	public static bool StepUntil(Func<bool> done, int frames, KeyCode? press = null)
	{
		// done is checked before each step; with zero frames nothing runs.
		for (int i = 0; i < frames && !done(); i++)
		{
			if (press != null && i % 2 == 0) EngineHost.Press(press.Value);
			EngineHost.Step();
		}
		return done();
	}

	// From the main menu's Start Game, through the intro, into chapter 1's first level with its dialog closed.
	public static void IntoFirstLevel()
	{
		Start();
		EngineHost.Click("Start Game");
		// The dialog wait runs only if the level was reached first.
		if (!StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom, 900, KeyCode.Return)
			|| !StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return))
			throw new Exception("the first level was not reached");
		EngineHost.Frames(2);
	}
}
