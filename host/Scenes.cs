// Does Unity's part: the scenes that the code loads by name, built in code. Each scene is a set of prefabs made once
// (fields set as the inspector would set them) and instantiated on load, after the `_GameControl` that every scene holds.
using System;
using System.Linq;
using NsGUI;
using NsMap;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Scenes
	{
		// Makes the scenes' prefabs and registers a builder for each scene name (after GameControl.Build).
		public static void Register()
		{
			Register("MenuScreen", Camera("Main Camera"), MenuScreenObject(), MainMenuCanvas());
			Register("LoadingScreen", Camera("Main Camera"), LoadingCanvas());
			Register("D0_Intro", Camera("Main Camera"), IntroDialog());
			Register("FullRandomGeneration", LevelCamera(), MainLight(), Initializer(), Transitioner());
			Register("Credits", Camera("Main Camera"), CreditsCanvas());
			Register("DefeatScreen", Camera("Main Camera"), DefeatCanvas());
		}

		static void Register(string scene, params GameObject[] prefabs)
		{
			EngineHost.RegisterScene(scene, () =>
			{
				GameControl.Instantiate();
				// Like `_GameControl`, the combo skills stand in every scene; the first copy is kept (ComboSkillM.Awake).
				UnityEngine.Object.Instantiate(Content.comboSkills.gameObject).name = Content.comboSkills.name;
				foreach (GameObject p in prefabs)
					UnityEngine.Object.Instantiate(p).name = p.name;
			});
		}

		static GameObject Camera(string name)
		{
			GameObject go = EngineHost.NewPrefab(name);
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			return go;
		}

		// ---- MenuScreen: the IMGUI MenuScreen and the uGUI MainMenu canvas.

		static GameObject MenuScreenObject()
		{
			GameObject go = EngineHost.NewPrefab("MenuScreen");
			MenuScreen m = go.AddComponent<MenuScreen>();
			m.bgColor = new Color(0.05f, 0.05f, 0.08f, 1f);
			m.bgTexture = new Texture2D(1, 1);
			m.headerTexture = new Texture2D(1, 1);
			m.headerHeight = 0.2f;
			m.headerY = 0.3f;
			m.buttonAreaHeight = 120f;
			return go;
		}

		static GameObject MainMenuCanvas()
		{
			GameObject canvas = Ui.Canvas("MainMenu");
			MultiMenu multi = canvas.AddComponent<MultiMenu>();
			MainMenu menu = canvas.AddComponent<MainMenu>();
			GameObject main = Ui.Rect("Main panel", canvas.transform);
			GameObject chapters = Ui.Rect("Chapter panel", canvas.transform);
			GameObject settings = Ui.Rect("Options panel", canvas.transform);
			multi.menues = new[] { main, chapters, settings };
			multi.otherStuff = new GameObject[0];
			multi.firstMenuIndex = 0;
			chapters.SetActive(false);
			settings.SetActive(false);

			// Labelled apart from MenuScreen's IMGUI "Start Game" (drawn on the same screen), so that each can be clicked.
			Ui.Button(main.transform, "New Game", menu, "StartGameWithCharIndex", 0);
			menu.continueButton = Ui.Button(main.transform, "Continue", menu, "ContinueGame");
			Content.HoverTip(menu.continueButton.gameObject, menu.continueButton.gameObject.AddComponent<ToolTip>());
			menu.hardCoreToggle = Ui.Toggle(main.transform, "Hardcore");
			Ui.Button(main.transform, "Chapters", multi, "ActivateMenu", 1);
			Ui.Button(main.transform, "Options", multi, "ActivateMenu", 2);
			Ui.Button(main.transform, "Exit", menu, "ExitGame");

			for (int i = 1; i < Content.levelSets.Length; i++)
				Ui.Button(chapters.transform, "Chapter " + i, menu, "StartChapter", i);
			if (Content.levelSets.Length > 4 && Content.levelSets[4].levels.Length > 3)
				Ui.Button(chapters.transform, "Special level", menu, "SpecialButton");
			Ui.Button(chapters.transform, "Credits roll", menu, "StartNamedLevel", "Credits");
			Ui.Button(chapters.transform, "Back", multi, "ActivateMenu", 0);

			GameControl.SettingsPanel(settings.transform);
			foreach (enDifficulty d in Enum.GetValues(typeof(enDifficulty)))
				Ui.Button(settings.transform, d.ToString(), menu, "ChangeDifficulty", (int)d);
			Ui.Button(settings.transform, "Back", multi, "ActivateMenu", 0);
			return canvas;
		}

		// ---- LoadingScreen

		static GameObject LoadingCanvas()
		{
			GameObject canvas = Ui.Canvas("Loading screen");
			Ui.Image(canvas.transform, "Background");
			Ui.Text(canvas.transform, "Text", "<i>Loading...</i>");
			return canvas;
		}

		// ---- D0_Intro: the story pages of a GameStartDialog, then chapter 1.

		static GameObject IntroDialog()
		{
			GameObject go = EngineHost.NewPrefab("GameStartDialog");
			GameStartDialog d = go.AddComponent<GameStartDialog>();
			d.style = new GUIStyle { fontSize = 24 };
			d.textYPos = 0.1f;
			// The story pages are the game's own intro text (D0_Intro), one page each.
			var intro = new D0_Intro();
			intro.SetupDialogs();
			d.dialogPhases = intro.dialog.texts.Select(t => new SpecialDialog.DialogPhase { texts = t, bgImage = new Texture2D(1, 1) }).ToArray();
			return go;
		}

		// ---- FullRandomGeneration: the scene where MapRandomGeneration builds a random level.

		static GameObject LevelCamera()
		{
			GameObject go = Camera("Main Camera");
			Camera cam = go.GetComponent<Camera>();
			CameraControl c = go.AddComponent<CameraControl>();
			c.cam = cam;
			c.offsetMin = 10f;
			c.offsetMax = 25f;
			c.audioListenerObj = EngineHost.NewPrefab("Audio listener", go.transform).AddComponent<AudioListener>();
			return go;
		}

		static GameObject MainLight()
		{
			GameObject go = EngineHost.NewPrefab("Main light");
			go.transform.rotation = Quaternion.Euler(new Vector3(50f, -30f, 0f));
			go.AddComponent<Light>();
			go.AddComponent<LightControl>().isMainLight = true;
			return go;
		}

		static GameObject Initializer()
		{
			GameObject go = EngineHost.NewPrefab("SceneInitializer");
			SceneInitializer s = go.AddComponent<SceneInitializer>();
			s.startLocation = EngineHost.NewPrefab("Start location", go.transform).transform;
			return go;
		}

		static GameObject Transitioner()
		{
			GameObject go = EngineHost.NewPrefab("SceneTransitioner");
			SceneTransitioner t = go.AddComponent<SceneTransitioner>();
			t.nextLevelFromGamec = true;
			return go;
		}

		// ---- Credits: the credit roll, and the score when the game was cleared.

		static GameObject CreditsCanvas()
		{
			GameObject canvas = Ui.Canvas("Credits");
			CreditRoll roll = canvas.AddComponent<CreditRoll>();
			GameObject rollable = Ui.Rect("Roll", canvas.transform);
			roll.rollable = rollable.GetComponent<RectTransform>();
			roll.bottom = 600f;
			Ui.Text(rollable.transform, "Credits text", "<size=24>Credits</size>\n\n<b>WELTERA</b>\nStory writing, 2D art\n\n<b>GALMEREX</b>\nUnity ape, 3D art");
			GameObject score = Ui.Rect("Score", canvas.transform);
			score.AddComponent<EndOfGameScoreTexts>().scoreText = score.AddComponent<Text>();
			return canvas;
		}

		// ---- DefeatScreen

		static GameObject DefeatCanvas()
		{
			GameObject canvas = Ui.Canvas("Defeat screen");
			Ui.Text(canvas.transform, "Title", "<size=40>Defeat</size>");
			Ui.Text(canvas.transform, "Hint", "Press Escape to return to the menu");
			return canvas;
		}
	}
}
