// Does Unity's part: the combat content (jobs B), built in code as the assets that Unity's editor would hold: the
// skills of every skill family carried by three more player characters (Knight, Mage, Ranger) and by the enemies of
// the Hall of the Dead (a special crypt room with enemy spawners and a nemesis), the extra-enemy pieces (EnemySpawner,
// SpawnEnemy, NemesisSpawner, SpawnOnDeath, the Skeleton Lord's BossPhase), at the plainest values that show each
// effect. Art is a blank placeholder.
using System.Linq;
using UnityEngine;
using NsGear;
using NsMap;
using NsSkill;

namespace Host
{
	public static partial class Content
	{
		// Read by the B tests: the combat prefabs.
		public static Player knight, mage, ranger;
		public static Enemy skeletonMage, necromancer, skeletonGuard, boneNemesis;
		public static Room hallOfTheDead;
		static GameObject spellEffect, projectile;

		// Called by Build after MapAssets (the crypt exists) and before LevelSets (later maps copy the crypt).
		static void Combat()
		{
			spellEffect = P("Spell Effect");
			spellEffect.AddComponent<ParticleSystem>().startLifetime = 0.5f;
			projectile = P("Projectile");
			shortSword.blocking = Blocking();

			knight = Character("Knight", ItemSet("Knight Gear", shortSword, KnightBlade(), Kit<Trinket>(801, "Whirl Charm", Spin),
				Kit<Armor>(802, "Plate of Thorns", Counter), Kit<ShrineGear>(803, "Ember Idol", Aura), Kit<Boots>(804, "Dash Boots", DashSkill)));
			mage = Character("Mage", ItemSet("Mage Gear", FireStaff(), Kit<Trinket>(806, "Meteor Charm", Meteor),
				Kit<Armor>(807, "Mage Robe", Barrier), Kit<ShrineGear>(808, "Nova Idol", Nova), Kit<Boots>(809, "Shadow Boots", Step)));
			ranger = Character("Ranger", ItemSet("Ranger Gear", LongBow(), Kit<Trinket>(811, "Bomb Pouch", Bomb),
				Kit<Armor>(812, "Hunter's Vest", BattleCry), Kit<ShrineGear>(813, "Healing Idol", HealSkill), Kit<Boots>(814, "Orb Boots", Orbs)));
			players = players.Concat(new[] { knight, mage, ranger }).ToArray();
			itemSets = itemSets.Concat(new[] { knight.defaultStartGear, mage.defaultStartGear, ranger.defaultStartGear }).ToArray();

			CombatEnemies();
			entitySets = entitySets.Concat(new[] { EntitySetOf("Hall Dwellers", skeletonMage, necromancer, skeletonGuard, boneNemesis) }).ToArray();

			// The Skeleton Lord's second phase at half health: it raises skeletons.
			GameObject phase = P("Phase Two", skeletonLord.transform);
			phase.AddComponent<BossPhase>().phraseOnActivate = "Rise, my servants!";
			Raise(phase, 6);

			hallOfTheDead = HallOfTheDead();
		}

		// Called by Build after World (which sets the crypt's special rooms): the Hall of the Dead is one more.
		static void CombatRooms()
		{
			crypt.specialRoomPrefabs = (crypt.specialRoomPrefabs ?? new Room[0]).Concat(new[] { hallOfTheDead }).ToArray();
			crypt.specialRoomAmount = new IntWithRange { baseValue = crypt.specialRoomPrefabs.Length };
		}

		public static Enemy skeletonPrefab { get { return skeleton; } }
		public static Enemy skeletonLordPrefab { get { return skeletonLord; } }

		static Weapon.BlockingVars Blocking()
		{
			return new Weapon.BlockingVars { blockingEnabled = true, window = 0.5f, recharge = 3, damage = 5, stunDuration = 1, dmgReduction = 0.5f, moveSpeed = 0.5f };
		}

		static Player Character(string name, ItemSetPrefab gear)
		{
			Player p = P(name).AddComponent<Player>();
			Body(p, "Player");
			p.entityName = name;
			p.maxHealth = 100;
			p.maxMana = 20;
			p.manaRegenRate = 1;
			p.healthRegenRate = 0.5f;
			p.moveSpeed = 5;
			p.defaultStartGear = gear;
			p.startItems = new Item[] { healthPotion, healthPotion };
			p.targeting.targetingPrefab = players[0].targeting.targetingPrefab;
			return p;
		}

		// A gear item of one slot that carries a skill (on the same object, as GearManager.SetSkills reads it).
		static T Kit<T>(int id, string name, System.Action<GameObject> skills) where T : Gear
		{
			GameObject go = P(name);
			T g = go.AddComponent<T>();
			g.itemID = id;
			g.itemName = name;
			g.worth = 20;
			g.modifiers = Mods();
			skills(go);
			return g;
		}

		static Weapon Arm(int id, string name, Weapon.enWeaponType type, bool melee, System.Action<GameObject> skills)
		{
			Weapon w = Kit<Weapon>(id, name, skills);
			w.gearType = type;
			w.isMelee = melee;
			P("Attach", w.transform).transform.localPosition = new Vector3(0, 0, 0.8f);
			return w;
		}

		static T S<T>(GameObject go, string name, float power, float manaCost, float coolDown) where T : Skill
		{
			T s = go.AddComponent<T>();
			s.skillName = name;
			s.skillIcon = new Texture2D(1, 1);
			s.power = power;
			s.manaCost = manaCost;
			s.baseCoolDown = coolDown;
			s.castingParticles = null;
			s.effectParticles = spellEffect;
			s.targetingParticles = spellEffect;
			return s;
		}

		// ---- the Knight: melee combo and leap (weapon), spin, counterattack, damage aura, dash; blocks with either sword.

		static Weapon KnightBlade()
		{
			Weapon w = Arm(805, "Knight Blade", Weapon.enWeaponType.greatWeapon, true, go =>
			{
				MeleeComboAttack combo = S<MeleeComboAttack>(go, "Combo Slash", 10, 0, 1.2f);
				combo.animIdOnEachCast = new[] { enAnimID.melee_1, enAnimID.melee_2, enAnimID.melee_big };
				S<LeapStrike>(go, "Leap Strike", 15, 3, 4).range = 8;
			});
			w.blocking = Blocking();
			return w;
		}

		static void Spin(GameObject go) { S<SpinToWin>(go, "Spin to Win", 6, 3, 3); }
		static void Counter(GameObject go) { Counterattack c = S<Counterattack>(go, "Counterattack", 12, 2, 5); c.stunDuration = 1; c.selfBuffVars.buffDuration = 3; }
		static void Aura(GameObject go) { DamageAura a = S<DamageAura>(go, "Burning Aura", 3, 4, 8); a.radius = 3; a.selfBuffVars.buffDuration = 3; }
		static void DashSkill(GameObject go) { S<Dash>(go, "Dash", 0, 2, 2); }

		// ---- the Mage: bolt and fan of projectiles (staff), delayed blast, absorb shield, fire nova, shadow step.

		static Weapon FireStaff()
		{
			return Arm(810, "Fire Staff", Weapon.enWeaponType.magic, false, go =>
			{
				Projectiles(S<RangedAttack>(go, "Firebolt", 8, 1, 0.7f));
				RangedCone fan = S<RangedCone>(go, "Fire Fan", 5, 3, 3);
				Projectiles(fan);
				fan.coneVars = new RangedAttack.ConeVars { angle = 30, amount = 3 };
			});
		}

		static void Projectiles(RangedAttack r)
		{
			typeof(RangedAttack).GetField("projectilePrefab", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(r, projectile);
		}

		static void Meteor(GameObject go) { S<DelayedBlast>(go, "Meteor", 12, 8, 4).delayAfterEffectTime = 0.5f; }
		static void Barrier(GameObject go) { AbsorbShield a = S<AbsorbShield>(go, "Barrier", 20, 4, 8); a.selfBuffVars.buffDuration = 5; }
		static void Nova(GameObject go) { S<FireNova>(go, "Fire Nova", 6, 4, 4); }
		static void Step(GameObject go) { S<ShadowStep>(go, "Shadow Step", 0, 2, 3).range = 5; }

		// ---- the Ranger: a spray and a poison arrow (bow), grenade, self buff, heal, delayed projectiles.

		static Weapon LongBow()
		{
			return Arm(815, "Long Bow", Weapon.enWeaponType.projectile, false, go =>
			{
				RangedSpam volley = S<RangedSpam>(go, "Volley", 2, 2, 3);
				Projectiles(volley);
				volley.amount = 3;
				volley.delay = 0.1f;
				RangedWithDoT poison = S<RangedWithDoT>(go, "Poison Arrow", 3, 2, 3);
				Projectiles(poison);
				poison.tickDamage = 2;
				poison.dotDuration = 4;
				poison.dotTickFreq = 1;
			});
		}

		static void Bomb(GameObject go) { GrenadeToss g = S<GrenadeToss>(go, "Bomb Toss", 10, 3, 4); g.projectilePrefab = projectile; g.delayAfterEffectTime = 0.5f; }
		static void BattleCry(GameObject go) { SelfBuff b = S<SelfBuff>(go, "Battle Cry", 1, 3, 8); b.selfBuffVars.buffDuration = 5; b.selfBuffVars.modifiers = Mods(dmgDone: 1.5f); }
		static void HealSkill(GameObject go) { S<Heal>(go, "Mend Wounds", 15, 4, 6); }

		static void Orbs(GameObject go)
		{
			DelayedProjectiles d = S<DelayedProjectiles>(go, "Orb Barrage", 4, 5, 5);
			d.skillVars = new DelayedProjectiles.SkillVars { projectileAmount = 3, delayBetweenProjectiles = 0.1f, delayBeforeLaunch = 0.2f, travelTime = 0.3f, lineLength = 2, projectilePrefab = projectile };
		}

		// ---- the enemies of the Hall of the Dead.

		static void CombatEnemies()
		{
			// A caster that keeps its distance: boomerang, grip, blast shield, aether lance, and a passive nova when hit.
			skeletonMage = Foe("Skeleton Mage", 801, 40, new Loot(5, 2, 5));
			GameObject go = skeletonMage.gameObject;
			RangedAttack boomerang = S<RangedAttack>(go, "Bone Boomerang", 3, 0, 2);
			Projectiles(boomerang);
			boomerang.boomerangVars.boomerangEnabled = true;
			boomerang.range = 8;
			DeathGrip grip = S<DeathGrip>(go, "Bone Grip", 1, 0, 6);
			Projectiles(grip);
			BlastShield shield = S<BlastShield>(go, "Bone Shield", 10, 0, 10);
			shield.blastPower = 4;
			shield.radius = 3;
			shield.range = 8;
			shield.selfBuffVars.buffDuration = 3;
			AetherLance lance = S<AetherLance>(go, "Aether Lance", 1, 0, 8);
			lance.range = 6;
			lance.lanceLength = 4;
			lance.lanceFullLengthTime = 0.5f;
			lance.lancePartSummonEffect = spellEffect;
			lance.lanceObject = P("Aether Lance Object");
			for (int i = 1; i <= 4; i++)
				P("Lance Part " + i, lance.lanceObject.transform).AddComponent<MeshRenderer>().transform.localPosition = new Vector3(0, 1, i);
			FireNova nova = S<FireNova>(go, "Bone Nova", 2, 0, 3);
			nova.radius = 3;
			nova.passiveVars.isPassive = true;
			nova.passiveVars.triggerOnDamageTaken = true;
			grip.passiveSkillTriggers = new[] { new PassiveSkillTrigger { skill = nova, triggeringEvent = enSkillEvent.hit } };
			go.AddComponent<AIManager>().attemptToFleeIfTooClose = true;

			// A summoner: raises skeletons, and a skeleton rises from its body when it dies.
			necromancer = Foe("Necromancer", 802, 40, new Loot(5, 3, 5));
			Raise(necromancer.gameObject, 15);
			necromancer.gameObject.AddComponent<SpawnOnDeath>().objectToSpawn = skeleton.gameObject;

			// A guard with random gear (shield or not, always enchanted), a random skill, names, and a block.
			skeletonGuard = Foe("Skeleton Guard", 803, 50, new Loot(5, 2, 5));
			skeletonGuard.enemyVars.possibleNames = new[] { "Skeleton Guard", "Bone Warden" };
			skeletonGuard.enemyVars.chanceOfEnchant = 1;
			skeletonGuard.enemyVars.karmaChange = 1;
			skeletonGuard.enemyVars.phraseOnDeath = "My watch ends...";
			skeletonGuard.randomGearPrefabs = new[] { new GearToRandomize { gears = new Gear[] { shortSword } } };
			S<Block>(skeletonGuard.gameObject, "Bone Block", 4, 0, 4);
			GameObject random = P("Random Skill", skeletonGuard.transform);
			random.AddComponent<RandomSkill>();
			S<MeleeAttack>(random, "Bash", 4, 0, 1.2f);
			S<MeleeAttack>(random, "Thrust", 5, 0, 1.5f);

			// Comes some seconds after the player enters the hall.
			boneNemesis = Foe("Bone Nemesis", 804, 60, new Loot(10, 5, 10));
			Melee(boneNemesis.gameObject, "Nemesis Strike", 6);
		}

		static Enemy Foe(string name, int id, float health, Loot loot)
		{
			Enemy e = P(name).AddComponent<Enemy>();
			Body(e, "Enemy");
			e.entityName = name;
			e.entityID = id;
			e.maxHealth = health;
			e.moveSpeed = 3;
			e.loot = loot;
			return e;
		}

		static void Raise(GameObject go, float coolDown)
		{
			SpawnEnemy raise = S<SpawnEnemy>(go, "Raise Dead", 1, 0, coolDown);
			raise.enemyToSpawn = skeleton;
			raise.spawnNextToCaster = true;
			raise.minDistFromCaster = 2;
		}

		static EntitySet EntitySetOf(string name, params Entity[] entities)
		{
			EntitySet set = P(name).AddComponent<EntitySet>();
			set.entities = entities;
			return set;
		}

		// A special crypt room: spawners for the mage, necromancer and guard (under "Enemies"), and a nemesis spawner.
		static Room HallOfTheDead()
		{
			Room hall = NewRoom<Room>("Hall of the Dead");
			hall.roomName = "Hall of the Dead";
			Transform enemies = hall.transform.Find("Enemies");
			Enemy[] spawned = { skeletonMage, necromancer, skeletonGuard };
			for (int i = 0; i < spawned.Length; i++)
			{
				GameObject s = P("Spawner " + spawned[i].entityName, enemies);
				s.AddComponent<EnemySpawner>().en = spawned[i];
				s.transform.localPosition = new Vector3(-1.5f + 3 * i, 0, 3);
			}
			GameObject n = P("Nemesis Spawner", hall.transform.Find("Props"));
			NemesisSpawner nemesis = n.AddComponent<NemesisSpawner>();
			nemesis.enemyPrefab = boneNemesis;
			nemesis.spawnDelay = 10;
			n.AddComponent<ParticleSystem>();
			n.transform.localPosition = new Vector3(1.5f, 0, -3);
			// A gate whose two wings slide apart when the hall is cleared.
			LevelChangeGate gate = P("Gate", hall.transform.Find("Props")).AddComponent<LevelChangeGate>();
			gate.transform.localPosition = new Vector3(1.5f, 0, 6);
			gate.movingPartLeft = P("Left Wing", gate.transform).transform;
			gate.movingPartRight = P("Right Wing", gate.transform).transform;
			gate.amountToMove = 2;
			return hall;
		}
	}
}
