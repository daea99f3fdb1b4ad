using System.Linq;
using NsSkill;
using UnityEngine;
using Xunit;

// B10: an enemy as it is instantiated: a name of its list, random gear (enchanted), one of its random skills, its
// role, a health bar (a boss's own bar), the difficulty's buff; its health scaled by chapter once the game is saved.
public class B10_EnemySetupTests
{
	[Fact]
	public void SpawnedEnemiesGetNameGearSkillRoleBarsDifficultyAndChapterHealth()
	{
		Play.IntoFirstLevel();
		Fight.Ready();
		Player p = Fight.player;
		// The difficulty is set before the foes are spawned, because each enemy gets the
		// difficulty's buff as it is instantiated.
		SettingManager.inst.SetDifficulty((int)enDifficulty.Hard);
		Enemy guard = Fight.Foe(Host.Content.skeletonGuard, p.transform.forward * 6f);
		Assert.Contains(guard.entityName, new[] { "Skeleton Guard", "Bone Warden" });
		Assert.Equal("Short Sword", guard.gearManager.equippedWeapon.itemName);
		Assert.NotEmpty(guard.gearManager.equippedWeapon.enchants);
		// Of the two random skills, exactly one is given.
		Assert.Single(guard.skillManager.skillList.Where(s => s && (s.skillName == "Bash" || s.skillName == "Thrust")));
		Assert.Equal(1, guard.enemyVars.frontLinePreference);
		Assert.NotNull(guard.enemyVars.healthBar);
		Assert.Equal(1.5f, guard.buffManager.GetMod(enBuffMod.dmgDone), 2);      // Hard
		Assert.Equal(50, guard.health.max);                                     // a new game: not scaled yet

		Enemy lord = Fight.Foe(Host.Content.skeletonLordPrefab, p.transform.forward * -6f);
		Assert.NotNull(lord.GetComponent<BossHealthBar>());
		Assert.Null(lord.enemyVars.healthBar);

		EngineHost.Press(KeyCode.F11);                                          // testing mode, F7: the next level (saved)
		EngineHost.Frames(2);
		EngineHost.Press(KeyCode.F7);
		// This waits up to 600 frames for the new level to load, pressing Return to get past any
		// screen that waits for it.
		Assert.True(Play.StepUntil(() => GameC.inst.gameState != null && GameC.activeRoom && Application.loadedLevelName == "FullRandomGeneration" && !GameC.inst.inTransition, 600, KeyCode.Return));
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		Fight.Ready();
		// The skeleton is spawned after the save, so its health is scaled by chapter, unlike the
		// guard's 50 above.
		Enemy skeleton = Fight.Foe(Host.Content.skeletonPrefab, Fight.player.transform.forward * 6f);
		Assert.Equal(40, skeleton.health.max);                                  // 30 × 1.2 in chapter 1, rounded up to 5s
	}

	[Fact]
	public void AModelsAnimationHelperFindsItsAttachPoints()
	{
		AnimationHelper still = new GameObject("Statue").AddComponent<AnimationHelper>();    // a model with no Animation
		// With no Animation under it, every attach point falls back to the object's own transform.
		still.Init(null);
		Assert.Same(still.transform, still.attachs[(int)enAttach.shoulderLeft]);

		GameObject go = new GameObject("Dorf");
		Transform model = new GameObject("Model").transform;
		model.parent = go.transform;
		model.gameObject.AddComponent<Animation>();
		Transform left = Bone(model, "Armature/Pelvis/Spine0/Spine1/Spine2/Shoulder_L/Attach");
		Transform right = Bone(model, "Armature/Pelvis/Spine0/Spine1/Spine2/Shoulder_R/Attach");
		Dorf dorf = go.AddComponent<Dorf>();
		dorf.Init(null);
		Assert.Same(left, dorf.attachs[(int)enAttach.shoulderLeft]);
		Assert.Same(right, dorf.attachs[(int)enAttach.shoulderRight]);
	}

	/// <summary>
	/// Builds the path below t one name at a time and returns the last transform. It reuses a child
	/// that already exists, so both shoulder paths share Armature/Pelvis/Spine0/Spine1/Spine2.
	/// </summary>
	static Transform Bone(Transform t, string path)
	{
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			// A missing child is made and parented here, so the next name is looked for under it.
			if (!c) (c = new GameObject(name).transform).parent = t;
			t = c;
		}
		return t;
	}
}
