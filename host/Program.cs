// Does Unity's part: the player program. It builds the prefabs and scenes (in code), loads MenuScreen and runs frames,
// driven by typed commands read from standard input, one a line (a script can be piped in; end of input quits):
//   frames N       run N frames
//   press KEY      press a key for one frame and run it (KEY: a KeyCode name, e.g. F, Tab, 1, or a button, e.g. Submit)
//   hold KEY N     hold a key down for N frames
//   click TEXT     click an IMGUI text or a uGUI button's or toggle's label, then run a frame
//   slide NAME V   drag the uGUI slider or scrollbar named NAME to the value V, then run a frame
//   hover TEXT     move the mouse onto the uGUI object named (or labelled) TEXT, then run a frame (tooltips)
//   mouse X Y      move the mouse (pixels, origin bottom left)
//   screen         print the texts drawn in the last frame, one a line
//   quit
// Saves and settings go to the data folder: $DESCENT_DATA if set, else ~/.local/share/Descent.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Game
	{
		// The whole start, as the program runs it: a fresh engine, the content and GUI prefabs, the scenes, MenuScreen.
		public static void Start(string dataFolder)
		{
			EngineHost.Reset();
			EngineHost.SetDataPath(dataFolder);
			Content.Build();
			GameControl.Build();
			Scenes.Register();
			EngineHost.LoadScene("MenuScreen");
		}

		public static string DefaultDataFolder()
		{
			string folder = Environment.GetEnvironmentVariable("DESCENT_DATA");
			if (!string.IsNullOrEmpty(folder)) return folder;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Descent");
		}
	}

	public static class Program
	{
		public static int Main()
		{
			Game.Start(Game.DefaultDataFolder());
			EngineHost.Step();   // the menu's first frame (its Starts) runs before the first typed command, as on screen
			string line;
			while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Run(line.Trim())) break;
			}
			return 0;
		}

		// Runs one command; false on quit.
		static bool Run(string line)
		{
			if (line.Length == 0 || line.StartsWith("#")) return true;
			string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			string command = parts[0].ToLowerInvariant();
			string rest = parts.Length > 1 ? parts[1].Trim() : "";
			switch (command)
			{
				case "quit":
					return false;
				case "frames":
					Frames(Number(rest, 1));
					return true;
				case "press":
				{
					KeyCode? key = Key(rest);
					if (key == null) return true;
					EngineHost.Press(key.Value);
					Frames(1);
					return true;
				}
				case "hold":
				{
					string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					KeyCode? key = args.Length > 0 ? Key(args[0]) : null;
					if (key == null) return true;
					EngineHost.SetKey(key.Value, true);
					Frames(args.Length > 1 ? Number(args[1], 1) : 1);
					EngineHost.SetKey(key.Value, false);
					return true;
				}
				case "click":
					EngineHost.Click(rest);
					Frames(1);
					return true;
				case "hover":
					if (!EngineHost.Hover(rest)) Console.WriteLine("nothing to hover: " + rest);
					Frames(1);
					return true;
				case "slide":
				{
					int cut = rest.LastIndexOf(' ');
					if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
					{
						Console.WriteLine("usage: slide NAME VALUE");
						return true;
					}
					if (!EngineHost.Slide(rest.Substring(0, cut).Trim(), value)) Console.WriteLine("no slider: " + rest.Substring(0, cut).Trim());
					Frames(1);
					return true;
				}
				case "mouse":
				{
					string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (args.Length < 2 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
						|| !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
					{
						Console.WriteLine("usage: mouse X Y");
						return true;
					}
					EngineHost.SetMousePosition(new Vector3(x, y, 0f));
					return true;
				}
				case "screen":
					Console.WriteLine("---- screen (" + Application.loadedLevelName + ") ----");
					foreach (string text in EngineHost.ScreenTexts()) Console.WriteLine(text);
					Console.WriteLine("---- end of screen ----");
					return true;
				default:
					Console.WriteLine("unknown command: " + line + " (frames N, press KEY, hold KEY N, click TEXT, hover TEXT, slide NAME V, mouse X Y, screen, quit)");
					return true;
			}
		}

		// Runs frames until done or until the game quits.
		static void Frames(int n)
		{
			for (int i = 0; i < n && !EngineHost.quitRequested; i++) EngineHost.Step();
		}

		static int Number(string s, int fallback)
		{
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) && n > 0 ? n : fallback;
		}

		static KeyCode? Key(string name)
		{
			KeyCode? key = EngineHost.ParseKey(name);
			if (key == null) Console.WriteLine("unknown key: " + name);
			return key;
		}
	}
}
