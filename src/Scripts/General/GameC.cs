/*
 * Holds campaign progress across scene loads and drives every scene change. That progress is the
 * chapter, the level index, the level seed, the score and the IDs of defeated enemies. NextLevel
 * picks the next level from descentLevels and saves a GameState when progress is made. It then
 * seeds Random and calls ChangeLevel, which pauses the game and either fades through ChangingLevel
 * or loads directly, optionally via the LoadingScreen scene. After each load, Init resumes the
 * game, classifies the scene and runs SceneInitializer. ContinueGame restores the saved GameState
 * and replays the saved level with its seed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using NsMap;
using EventSystem = UnityEngine.EventSystems.EventSystem;

/// <summary>
/// Game constants etc.
/// </summary>
public class GameC : Singleton<GameC>
{
	public bool testingMode;

	public bool isDemoVersion;

	/// <summary>
	/// Indexed by chapterIndex; each set's levels array is indexed by nextLevelIndex.
	/// </summary>
	public LevelSet[] descentLevels;
	public LevelSet.Level currentLevel;
	/// <summary>
	/// Index of the level NextLevel will pick next; it is incremented right after picking, so while
	/// level 0 is played it holds 1.
	/// </summary>
	public int nextLevelIndex;
	public int chapterIndex;
	public int demoChapterAmount = 2;
	public int currentLevelSeed;

	public static string currentLevelName{get; private set;}
	/// <summary>
	/// Any scene whose name is not in this list counts as a battle scene.
	/// </summary>
	public static string[] notBattleSceneNames{get; private set;}

	public MapRandomGeneration randomGenerationForNextLevel;
	/// <summary>
	/// Scene name queued while the LoadingScreen scene is shown; Update loads it once that scene is
	/// up.
	/// </summary>
	private static string levelBeingLoaded;
	[HideInInspector]
	public bool inTransition;

	[HideInInspector]
	public Vector3 startPosition;

	public LootGainMultipliers lootGainMultipliers;
	public int score;
	public int karma;

	/// <summary>
	/// Clamps chapterIndex to the last set, e.g. with 3 sets and chapterIndex 5 it returns
	/// descentLevels[2].
	/// </summary>
	public LevelSet currentLevelSet {get{return descentLevels[Mathf.Min(descentLevels.Length - 1, chapterIndex)];}}

	public DefeatWindow defeatWindowPrefab;
	public GameObject eventSystemPrefab;
	public GameObject wayPointPrefab;

	public PlayerControlType playerControlType;

	public PlayerCharacterData currentPlayerData;

	//for loading etc
	public GameState gameState;
	public bool gameStateAvailable;



	public int playerPrefabIndex;
	public Player[] playerPrefabs;

	public List<int> defeatedEnemyIDs;

	[HideInInspector]
	public bool defeated;
	[HideInInspector]
	public float defeatTime;

	[HideInInspector]
	public bool hardCoreMode;

	public bool gameCleared;

	public static Room activeRoom;

	public MapGUI mapGUI;

	public float levelLoadTime {get; private set;}

	public static bool isBattleScene {get; protected set;}
	public static bool isMenuScreen {get{return Application.loadedLevelName == "MenuScreen";}}
	public static bool isDefeatScreen {get{return Application.loadedLevelName == "DefeatScreen";}}
	public static bool isLoadingScreen {get{return Application.loadedLevelName == "LoadingScreen";}}
	public static bool inCombat {get{return activeRoom && !activeRoom.canLeave;}}
	public static bool paused {get; protected set;}

	/// <summary>
	/// False when there is no player instance.
	/// </summary>
	public bool currentPlayerPrefabIsOk {get{return Player.inst ? Player.inst.entityName == playerPrefabs[playerPrefabIndex].entityName : false;}}


	public bool randomGenerationEnabled;


	public bool questsEnabled = true;

	public int randomRoomPlacementDistance = 45;

	void Awake ()
	{
		// A second copy destroys itself so only the singleton instance persists.
		if (inst != this)
		{
			Destroy(gameObject, 0.001f);
			return;
		}
		
		//Make sure GameC objects are always in the same place in case something depends on them based on their position
		transform.position = Vector3.zero;
		
		DontDestroyOnLoad(gameObject);

		if(isDemoVersion)
			testingMode = false;

		notBattleSceneNames = new string[]{"MenuScreen", "LoadingScreen", "D0_Intro", "DefeatScreen", "Credits"};

		// Parented to this object so DontDestroyOnLoad keeps the event system alive across scenes
		// too.
		if(!FindObjectOfType<EventSystem>())
		{
			var g = Instantiate(eventSystemPrefab);
			g.name = "Event System Objekt";
			g.transform.parent = transform;
		}

		defeatedEnemyIDs = new List<int>();

		gameState = XMLTools.Load<GameState>("GameState");
		// A save with chapterIndex 0 is not offered for continuing.
		gameStateAvailable = gameState != null && gameState.chapterIndex != 0;
	}
	
	void Start ()
	{
		if(inst == this)
		{
			mapGUI = FindObjectOfType<MapGUI>();
			Init();
		}

		// Uses inst rather than this, so duplicates also trigger LevelInit on the surviving
		// instance's map GUI.
		if(inst.mapGUI != null)
			inst.mapGUI.LevelInit();
	}

	public void OnLevelWasLoaded()
	{
		if(inst == this)
		{
			Init();
			if (isBattleScene)
			{
				PlayerPrefs.Save();
				SettingManager.inst.SaveSettings();
			}
		}
	}

	protected void Init()
	{
		// ChangeLevel always pauses before loading, so each newly loaded scene starts unpaused
		// here.
		ResumeGame ();
		currentLevelName = Application.loadedLevelName;

		isBattleScene = System.Array.IndexOf(notBattleSceneNames, currentLevelName) == -1;

		SoundManager.inst.ChooseMusic(true);
		
		// Scene setup and quests run only in scenes other than the loading and menu screens.
		if(!isLoadingScreen && !isMenuScreen)
		{
			SceneInitializer.InitScene();
			if (isBattleScene && currentLevel.roomStartDialogPrefab)
			{
				DialogC.inst.StartDialog(currentLevel.roomStartDialogPrefab.dialogText);
			}
			if(isBattleScene)
				NsQuest.Quest.UpdateQuestList();
		}

		if(currentLevelName == "Playground")
			chapterIndex = 5;
	}
	
	
	void Update()
	{
		// Fires once the loading screen has been up for over 0.01 s and is no longer loading.
		// levelLoadTime was set in ChangeLevel just before loading it. The queued level is then
		// loaded without a second loading screen or fade.
		if(Time.time > levelLoadTime + 0.01f && isLoadingScreen && !Application.isLoadingLevel)
		{
			ChangeLevel(levelBeingLoaded, false, false);
		}

		if (isBattleScene)
		{
			BattleSceneUpdate();
		}
		
		if(currentLevelName == "DefeatScreen")
		{
			if(Input.GetButtonDown("Cancel") || Input.GetKeyDown(KeyCode.X))
			{
				ChangeLevel("MenuScreen", false);
			}
		}

		// K and L step the time scale by 0.2 within 0 to 1, e.g. 1.0 then L gives 0.8.
		if (Input.GetKeyDown(KeyCode.K))
		{
			Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.2f);
		}
		if (Input.GetKeyDown(KeyCode.L))
		{
			Time.timeScale = Mathf.Clamp01(Time.timeScale - 0.2f);
		}
	}

	public void BattleSceneUpdate()
	{
		// Uses GameTime, which stops while paused, so the defeat check waits out pauses.
		if(defeated && GameTime.time > defeatTime)
		{
			Defeated();
			SoundManager.inst.ChooseMusic(true);
		}
	}
	
	/// <summary>
	/// Keeps each ID once; the list goes into saved GameStates.
	/// </summary>
	public void EnemyDefeated(Enemy en)
	{
		if(!defeatedEnemyIDs.Contains(en.ID))
			defeatedEnemyIDs.Add(en.ID);
	}

	public void StartDefeatRoutine()
	{
		StartCoroutine(Defeated());
	}
	
	/// <summary>
	/// In hardcore mode the save is deleted at once, so it cannot be continued. The coroutine then
	/// waits 2 seconds of frame time, removes all quest objects, pauses and shows the defeat
	/// window.
	/// </summary>
	IEnumerator Defeated()
	{
		defeated = true;

		//save stuff
		if(hardCoreMode)
		{
			XMLTools.Delete("GameState");
			gameState = null;
		}
		float t = 2f;
		while(t > 0)
		{
			t -= Time.deltaTime;
			yield return null;
		}
		
		foreach(NsQuest.Quest q in FindObjectsOfType<NsQuest.Quest>())
			Destroy(q.gameObject);
		
		PauseGame();

		Instantiate(defeatWindowPrefab);
	}
	
	public static void PauseGame ()
	{
		paused = true;
	}
	
	public static void ResumeGame ()
	{
		paused = false;
	}


	public void GainLoot(Loot loot)
	{
		// Each amount is scaled by its multiplier and converted to an integer with
		// RoundToIntRandomly, e.g. 10 money at 1.25 gives 12.5 before rounding.
		loot.money = NumberUtils.RoundToIntRandomly(loot.money * lootGainMultipliers.money);
		loot.essence = NumberUtils.RoundToIntRandomly(loot.essence * lootGainMultipliers.essence);
		loot.experience = NumberUtils.RoundToIntRandomly(loot.experience * lootGainMultipliers.experience);
		loot.food = NumberUtils.RoundToIntRandomly(loot.food * lootGainMultipliers.food);
		
		// Only positive gold, essence and experience appear in the text; food is never shown.
		string t = string.Empty;
		if(loot.money > 0)
			t += string.Format("+{0} gold  ", loot.money);
		if(loot.essence > 0)
			t += string.Format("+{0} essence  ", loot.essence);
		if(loot.experience > 0)
			t += string.Format("+{0} exp", loot.experience);

		// Centered horizontally, 160 pixels below the top of the screen.
		var p = new Vector2(Screen.width * 0.5f, Screen.height - 160);
		FloatingScreenText.Create(t, p, 24, 2f, true, 10f, true);

		// The loot object was modified in place above, so the player receives the scaled amounts.
		Player.inst.loot.AddLoot(loot);
		Player.inst.CheckLevelUp();
	}

	public void ChangeLevel (string levelName, bool useLoadingScreen = true, bool useTransition = true)
	{
		PauseGame();

		// With a transition, ChangingLevel fades out and then calls back here with useTransition
		// false to do the actual load.
		if(useTransition) 	StartCoroutine(ChangingLevel(levelName, useLoadingScreen));
		else
		{
			levelLoadTime = Time.time;
			if(useLoadingScreen)
			{
				levelBeingLoaded = levelName;
				Application.LoadLevel("LoadingScreen");
			} 
			else Application.LoadLevel(levelName);

			defeated = false;
		}
	}

	public IEnumerator ChangingLevel (string levelName, bool useLoadingScreen)
	{
		// Blocks re-entry, so a second change requested during a fade is dropped.
		if(inTransition) yield break;

		inTransition = true;
		Texture2D tex;
		if(levelName == "D0_Intro") tex = EGUI.SolidColorTex(Color.black);
		else tex = DefaultStuff.inst.loadingScreenImage; 
		yield return UITransition.TransitionThroughBlack(0.7f, tex, true);
		inTransition = false;
		defeated = false;
		ChangeLevel(levelName, useLoadingScreen, false);
	}


	public void StartCampaignLevel(int chapter, int level = 0, bool resetPlayer = true)
	{
		if(resetPlayer)
			ResetPlayer();
		
		chapterIndex = chapter;
		nextLevelIndex = level;

		NextLevel();
	}

	public void NextLevel(bool sameLevel = false)
	{
		// Steps back one so the level just played is picked again, e.g. 3 becomes 2, levels[2]
		// loads and the index returns to 3.
		if(sameLevel)
			nextLevelIndex = Mathf.Max(nextLevelIndex - 1, 0);

		// Past the last level of a chapter, moves to level 0 of the next chapter.
		if(nextLevelIndex >= descentLevels[chapterIndex].levels.Length)
		{
			chapterIndex++;
			nextLevelIndex = 0; 
		}
		
		// Shows the credits when chapters run out. A demo also ends past demoChapterAmount, so
		// with 2 only chapters 0 to 2 are playable.
		if(chapterIndex >= descentLevels.Length || (isDemoVersion && chapterIndex > demoChapterAmount))
		{
			if(isDemoVersion)
				Debug.Log("DEMO VERSION - game cleared");
			
			ChangeLevel("Credits");
			return;
		}

		//save if you make progress
		if(!sameLevel)
		{
			// Chapter 0 gets a fresh seed without saving. Later chapters save from their second
			// level on. The saved level index is nextLevelIndex + 1, e.g. loading level 2 saves 3.
			// ContinueGame then steps back to 2 via NextLevel(true).
			if(chapterIndex == 0)
			{
				currentLevelSeed = (int)(Random.value * 1000000000);
			}
			else if(nextLevelIndex > 0)
			{
				currentPlayerData = Player.inst.GetCurrentPlayerData();
				currentLevelSeed = (int)(Random.value * 1000000000);
				
				gameState = new GameState(currentPlayerData, playerPrefabIndex, nextLevelIndex + 1, chapterIndex, currentLevelSeed, hardCoreMode, score, SettingManager.inst.settings.difficulty, defeatedEnemyIDs);

				gameStateAvailable = true;

				XMLTools.Save<GameState>(gameState, "GameState");
			}
		}

		// Replays keep the old seed, so a restarted or continued level gets the same random
		// sequence.
		Random.seed = currentLevelSeed;
		
		LevelSet levelSet = descentLevels[chapterIndex];
		currentLevel = levelSet.levels[nextLevelIndex];
		nextLevelIndex ++;

		SceneInitializer.levelSet = levelSet;
		SceneInitializer.currentLevelStuff = currentLevel;

		// The generator is handed to SceneInitializer.SetupMap, which clears it after use.
		if(currentLevel.randomMap != null)
		{
			randomGenerationForNextLevel = currentLevel.randomMap;
			ChangeLevel("FullRandomGeneration");
		}
		else
		{
			ChangeLevel(currentLevel.sceneName);
		}
	}

	public void RestartLevel()
	{
		// Passes the player data captured at the last progress save, which may be null when none
		// was made.
		ResetPlayer(currentPlayerData);
		if(currentPlayerData != null)
			Debug.Log("Resetting player ye");
		NextLevel(true);


	}


	public void ResetPlayer(PlayerCharacterData dataForStart = null)
	{
		//make sure the state of the character is kept, and that it is reset to the start or the level if it needs to be
		Player.ChangeInstance(playerPrefabs[playerPrefabIndex], dataForStart);
	}
	
	/// <summary>
	/// Loads the menu with a fade but no loading screen; gameStateAvailable reflects whether any
	/// save is held in memory.
	/// </summary>
	public void GoToMainMenu ()
	{
		gameCleared = false;
		ChangeLevel("MenuScreen", false);
		currentPlayerData = null;
		gameStateAvailable = gameState != null;

		Destroy(Player.inst.gameObject);
	}

	public void ContinueGame()
	{
		if(gameState == null) return;

		playerPrefabIndex = gameState.playerIndex;
		nextLevelIndex = gameState.levelIndex;
		chapterIndex = gameState.chapterIndex;
		currentLevelSeed = gameState.randomSeed;
		score = gameState.score;
		SettingManager.inst.SetDifficulty((int)gameState.difficulty);
		// If the saved player data fails, the failure is logged and the level still loads.
		try {
			currentPlayerData = gameState.playerData;
			ResetPlayer(currentPlayerData);
		}
		catch
		{
			Debug.Log("Invalid saved player data");
		}

		NextLevel(true);
	}

	public void ToggleTestingMode ()
	{
		// Testing mode cannot be toggled in the demo, matching Awake forcing it off.
		if(isDemoVersion)
		{
			return;
		}
		testingMode = !testingMode;
		FloatingText.NonDamageText("Testing mode toggled", Player.inst.pos + Random.onUnitSphere, 24, 1f, true, true, 2f, true, null);
	}
}
