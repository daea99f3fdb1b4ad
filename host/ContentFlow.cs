// Does Unity's part: the content of the game's flow (jobs A), built in code as the assets that Unity's editor would
// hold: the later chapters that the menus name (MenuScreen's four chapter buttons, MainMenu's special level 4/3) and
// the final boss, whose death starts the FinalBossDialog that ends the game in the Credits. Art is a blank placeholder.
using System.Reflection;
using UnityEngine;
using NsMap;

namespace Host
{
	public static partial class Content
	{
		// Chapter 3, and chapter 4 (the Core): three crypt levels, then the Core with the final boss (level 3, MainMenu's
		// special level). Called by LevelSets, after the crypt map and the skeletons are made.
		static LevelSet[] LaterChapters()
		{
			LevelSet third = Chapter("Chapter 3 The Ossuary", "The Ossuary", "Bones upon bones, down to the Core.");
			LevelSet core = Chapter("Chapter 4 The Core", "The Core", "The heart of the crypt beats below.");
			LevelSet.Level level = core.levels[0];
			LevelSet.Level last = level;
			last.randomMap = CoreMap();
			core.levels = new[] { level, level, level, last };
			return new[] { third, core };
		}

		// The crypt map with the final boss in its boss room.
		static MapRandomGeneration CoreMap()
		{
			MapRandomGeneration map = P("Core Map").AddComponent<MapRandomGeneration>();
			foreach (FieldInfo f in typeof(MapRandomGeneration).GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(map, f.GetValue(crypt));

			Enemy boss = P("Core Guardian").AddComponent<Enemy>();
			Body(boss, "Enemy");
			boss.entityName = "Core Guardian";
			boss.entityID = 40;
			boss.maxHealth = 50;
			boss.moveSpeed = 3;
			boss.loot = new Loot(30, 15, 20);
			boss.enemyVars.isBoss = true;
			Melee(boss.gameObject, "Core Crush", 4).radius = 2;
			boss.gameObject.AddComponent<BossDialog>().texts = "You have come far.>The Core ends you!";

			GameObject end = P("Final Boss Dialog");
			FinalBossDialog dialog = end.AddComponent<FinalBossDialog>();
			dialog.style = new GUIStyle { fontSize = 24 };
			dialog.textYPos = 0.1f;
			dialog.dialogPhases = new[]
			{
				new SpecialDialog.DialogPhase { texts = "The Core Guardian falls, and the crypt falls silent.", bgImage = new Texture2D(1, 1) },
				new SpecialDialog.DialogPhase { texts = "You climb back into the light.", bgImage = new Texture2D(1, 1) },
			};
			boss.gameObject.AddComponent<DeathDialogStarter>().specialDialogPrefab = end;

			map.bosses = new[] { boss };
			return map;
		}
	}
}
