// Does Unity's part: the world's prefabs for the C jobs (the start and special rooms with their props, the
// loot chests, destroyables, traps, the tauntable NPC, the gear shrine and greater blessings, an enchanted blade and
// an enchant set with each enchant effect, the Shaper player character), built in code as the assets that Unity's
// editor would hold, with the fields that its inspector would set, at the plainest values. Art is a blank placeholder.
using System.Linq;
using System.Reflection;
using UnityEngine;
using NsGear;
using NsMap;
using NsSkill;

namespace Host
{
	public static partial class Content
	{
		public static ShaperPlayer shaper;              // one of GameC.playerPrefabs (chosen in the menu's settings)
		public static EnchantSet cryptEnchants;         // one enchant for each enchant effect
		public static Weapon runedBlade;                // the chest's item: a blade with every enchant of cryptEnchants
		public static ShrineGear dragonFang;            // the greater blessing, and the gear shrine's stock
		public static Room entranceRoom, trapHall;      // the map's start room and its special room

		// After the other content: adds the world's prefabs and hooks them into the crypt map, chapters and ID sets.
		static void World()
		{
			CryptEnchants();
			WorldItems();
			Shaper();
			WorldRooms();
			ItemSetPrefab greaterBlessings = ItemSet("Greater Blessings", dragonFang);
			foreach (LevelSet set in levelSets.Where(s => s.levels.Any(l => l.randomMap == crypt)))
			{
				set.enchantsAvailable = cryptEnchants;
				set.shrineGearsAvailable = greaterBlessings;
			}
		}

		// Enchants 3..10: bonus damage, DoT, explosion, modifier buff, self heal, skill, stun, absorb shield.
		static void CryptEnchants()
		{
			Enchant[] enchants =
			{
				WorldEnchant(3, "Biting", "", E<EnchEffectBonusDamage>("Bonus Damage"), 5),
				WorldEnchant(4, "Venomous", "", Dot(), 6),
				WorldEnchant(5, "", "of Bursting", E<EnchEffectExplosion>("Explosion"), 4),
				WorldEnchant(6, "", "of Fury", FuryBuff(), 0),
				WorldEnchant(7, "", "of Leeching", E<EnchEffectSelfHeal>("Self Heal"), 3),
				WorldEnchant(8, "Haunted", "", SpectralSlash(), 4),
				WorldEnchant(9, "Stunning", "", E<EnchEffectStun>("Stun"), 0),
				WorldEnchant(10, "", "of Warding", E<EnchEffectAbsorbShield>("Absorb Shield"), 10),
			};
			cryptEnchants = P("Crypt Enchants").AddComponent<EnchantSet>();
			cryptEnchants.enchants = enchants;
			enchantSets = enchantSets.Concat(new[] { cryptEnchants }).ToArray();
		}

		static T E<T>(string name) where T : EnchantEffect
		{
			return P("Enchant Effect " + name).AddComponent<T>();
		}

		static EnchantEffect Dot()
		{
			EnchEffectDot dot = E<EnchEffectDot>("DoT");
			dot.dotDuration = 2;
			return dot;
		}

		static EnchantEffect FuryBuff()
		{
			EnchEffectModifierBuff fury = E<EnchEffectModifierBuff>("Modifier Buff");
			fury.buffMods = Mods(speed: 1.2f, dmgDone: 1.2f);
			fury.buffDuration = 3;
			fury.effectDescription = "gain fury";
			return fury;
		}

		// The skill effect: a melee strike of the enchant's power around the hit target.
		static EnchantEffect SpectralSlash()
		{
			EnchEffectSkill effect = E<EnchEffectSkill>("Skill");
			Melee(effect.gameObject, "Spectral Slash", 4);
			effect.skillDescription = "strike with a spectral slash";
			return effect;
		}

		// An enchant with one effect that always goes off (chance 1) at the given power.
		static Enchant WorldEnchant(int id, string prefix, string suffix, EnchantEffect effect, float power)
		{
			Enchant enchant = P("Enchant " + effect.name.Substring("Enchant Effect ".Length)).AddComponent<Enchant>();
			enchant.enchantID = id;
			enchant.allowedSlots = new Enchant.EnchantSlots { weapon = true };
			enchant.modifiers = new Enchant.EnchantModifiers();
			enchant.prefix = prefix;
			enchant.suffix = suffix;
			typeof(Enchant).GetField("enchantEffectPrefabs", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(enchant, new[] { new EnchantEffectSetup { effect = effect, power = power, chance = 1 } });
			return enchant;
		}

		// Item IDs 10..: the runed blade, the greater blessing; in an item set so that IDManager finds them by ID.
		static void WorldItems()
		{
			GameObject go = P("Runed Blade");
			runedBlade = go.AddComponent<Weapon>();
			runedBlade.itemID = 10;
			runedBlade.itemName = "Runed Blade";
			runedBlade.gearType = Weapon.enWeaponType.smallWeapon;
			runedBlade.isMelee = true;
			runedBlade.worth = 30;
			runedBlade.modifiers = Mods();
			runedBlade.enchantPrefabs = cryptEnchants.enchants;
			Melee(go, "Rune Slash", 10);
			P("Attach", go.transform).transform.localPosition = new Vector3(0, 0, 0.8f);

			dragonFang = P("Dragon's Fang").AddComponent<ShrineGear>();
			dragonFang.itemID = 11;
			dragonFang.itemName = "Dragon's Fang";
			dragonFang.descriptionText = "The Dragon lends you its bite.";
			dragonFang.worth = 20;
			dragonFang.modifiers = Mods(dmgDone: 1.25f);

			itemSets = itemSets.Concat(new[] { ItemSet("World Items", runedBlade, dragonFang) }).ToArray();
		}

		// The Shaper: no weapon or armour; three stances (unarmed, sword, shield), each a skill set with a strike and
		// the ChangeStance skills to the other two.
		static void Shaper()
		{
			GameObject go = P("Shaper");
			shaper = go.AddComponent<ShaperPlayer>();
			Body(shaper, "Player");
			shaper.entityName = "Shaper";
			shaper.maxHealth = 90;
			shaper.manaRegenRate = 1;
			shaper.healthRegenRate = 0.5f;
			shaper.moveSpeed = 5;
			shaper.defaultStartGear = ItemSet("Shaper Gear", wornBoots);
			shaper.startItems = new Item[] { healthPotion };
			shaper.targeting.targetingPrefab = P("Shaper Target Marker");
			shaper.targeting.targetingPrefab.AddComponent<ParticleSystem>();
			shaper.sword = Part("Aether Sword", go.transform);
			shaper.shield = Part("Aether Shield", go.transform);
			string[] stances = { "Unarmed", "Sword", "Shield" };
			string[] strikes = { "Fist", "Aether Cut", "Shield Bash" };
			for (int i = 0; i < 3; i++)
			{
				GameObject set = P(stances[i], go.transform);
				set.AddComponent<SkillSetPrefab>().setName = stances[i];
				Melee(set, strikes[i], 6 + 2 * i);
				for (int j = 0; j < 3; j++)
				{
					if (j == i) continue;
					ChangeStance change = set.AddComponent<ChangeStance>();
					change.skillName = stances[j] + " Stance";
					change.skillIcon = new Texture2D(1, 1);
					change.stanceIndex = j;
					change.baseCastTime = 0.2f;
					change.effectTime = 0.1f;
				}
			}
			players = players.Concat(new Player[] { shaper }).ToArray();
		}

		static GameObject Part(string name, Transform parent)
		{
			GameObject go = P(name, parent);
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
			return go;
		}

		// The start room (a chest, a loot crate, a basic trap and the gear shrine around the start point), the special
		// room (switching traps, a destroyable wall and debris, a tauntable NPC), the outpost's vendor chest, the
		// shrine's greater blessings. (The quest room is the quest's: ContentGui.cs.)
		static void WorldRooms()
		{
			entranceRoom = NewRoom<Room>("Crypt Entrance");
			Transform props = entranceRoom.transform.Find("Props");
			LootChest chest = Chest("Old Chest", props, new Vector3(4.5f, 0, 1.5f), new Loot(20, 20, 0));
			chest.lootItems = new Item[] { runedBlade };
			LootCrate(props, new Vector3(-1.5f, 0, 1.5f));
			BasicTrap trap = Trap<BasicTrap>("Spike Trap", props, new Vector3(1.5f, 0, -2.5f));
			trap.damage = 5;
			trap.triggerDelay = 1;
			GearShrine gearShrine = P("Gear Shrine", props).AddComponent<GearShrine>();
			gearShrine.transform.localPosition = new Vector3(1.5f, 0, 5.5f);
			gearShrine.shrineGears = new[] { dragonFang };
			crypt.startRoomPrefab = entranceRoom;

			trapHall = NewRoom<Room>("Trap Hall");
			trapHall.roomName = "Trap Hall";
			trapHall.roomEnterDialog = Dialog("Trap Hall Enter", "Trap Hall", "The floor is scored by blades that come and go.");
			trapHall.placementPreference.zPreference = -1;
			props = trapHall.transform.Find("Props");
			SwitchingTraps(props);
			DestroyableWall wall = P("Cracked Wall", props).AddComponent<DestroyableWall>();
			wall.transform.localPosition = new Vector3(1.5f, 1.5f, 7.5f);
			wall.maxHealth = 10;
			BoxCollider wallBox = wall.gameObject.AddComponent<BoxCollider>();
			wallBox.size = new Vector3(3, 3, 0.5f);
			wall.gameObject.AddComponent<Rigidbody>();
			Part("Front", wall.transform);
			wall.fragmentObj = P("Wall Fragments");
			Part("Fragment", wall.fragmentObj.transform);
			wall.force = 10;
			DestroyableDebris debris = P("Bone Pile", props).AddComponent<DestroyableDebris>();
			debris.tag = "Destroyable";
			debris.transform.localPosition = new Vector3(-2.5f, 0, -1.5f);
			debris.maxHealth = 5;
			debris.gameObject.AddComponent<SphereCollider>().radius = 0.7f;
			debris.gameObject.AddComponent<Rigidbody>();
			TauntableNPC brawler = Npc(props, new Vector3(5.5f, 0, 1.5f));
			crypt.specialRoomPrefabs = (crypt.specialRoomPrefabs ?? new Room[0]).Concat(new[] { trapHall }).ToArray();
			crypt.specialRoomAmount = new IntWithRange { baseValue = crypt.specialRoomPrefabs.Length };
			crypt.roomAmount = 10; // room for the special and quest rooms beside the enemy rooms

			Transform outpostProps = crypt.outPostPrefab.transform.Find("Props");
			Chest("Merchant's Chest", outpostProps, new Vector3(4.5f, 0, 4.5f), new Loot(10, 0, 0)).lootItems = new Item[] { wornBoots };

			GreaterBlessingObject blessing = P("Greater Blessing").AddComponent<GreaterBlessingObject>();
			blessing.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
			crypt.shrinePrefab.shrineGearObjPrefab = blessing;

			entitySets[0].entities = entitySets[0].entities.Concat(new Entity[] { brawler.GetComponent<Enemy>() }).ToArray();
		}

		static LootChest Chest(string name, Transform parent, Vector3 at, Loot loot)
		{
			LootChest chest = P(name, parent).AddComponent<LootChest>();
			chest.transform.localPosition = at;
			chest.loot = loot;
			chest.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
			return chest;
		}

		// A breakable chest (DestroyableObject) that carries worn boots and drops them when it breaks.
		static void LootCrate(Transform parent, Vector3 at)
		{
			GameObject go = P("Loot Crate", parent);
			go.tag = "Destroyable";
			go.transform.localPosition = at;
			DestroyableObject crate = go.AddComponent<DestroyableObject>();
			crate.entityName = "Loot Crate";
			crate.maxHealth = 8;
			crate.gearPrefabs = new Gear[] { wornBoots };
			crate.disableMeshOnDeath = true;
			CapsuleCollider col = go.AddComponent<CapsuleCollider>();
			col.center = new Vector3(0, 0.5f, 0);
			col.radius = 0.5f;
			col.height = 1;
			go.AddComponent<Rigidbody>();
			P("Head Light", go.transform).AddComponent<Light>();
			crate.defaultBuffs = Mods();
			crate.soundSet = entitySounds;
		}

		static T Trap<T>(string name, Transform parent, Vector3 at) where T : MonoBehaviour
		{
			GameObject go = P(name, parent);
			go.transform.localPosition = at;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0, 0.5f, 0);
			box.size = new Vector3(2, 1, 2);
			return go.AddComponent<T>();
		}

		// Two rows of blades, on by turns: each set on for 2 s, then off for 1 s.
		static void SwitchingTraps(Transform props)
		{
			GameObject go = P("Blade Rows", props);
			SwitchingTrapSystem system = go.AddComponent<SwitchingTrapSystem>();
			var sets = new SwitchingTrapSystem.SwitchTrapSet[2];
			for (int i = 0; i < 2; i++)
			{
				Transform row = P("Row " + (i + 1), go.transform).transform;
				for (int j = 0; j < 2; j++)
				{
					SwitchingTrap blade = Trap<SwitchingTrap>("Blade", row, new Vector3(-1.5f + 3 * j, 0, -4.5f + 3 * i));
					blade.damage = 4;
					blade.triggerDelay = 0.5f;
					blade.particleObj = blade.gameObject;
					blade.gameObject.AddComponent<ParticleSystem>();
				}
				sets[i] = new SwitchingTrapSystem.SwitchTrapSet { onTime = 2, offTime = 1, trapParent = row };
			}
			typeof(SwitchingTrapSystem).GetField("trapSets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, sets);
		}

		// A neutral brawler who fights when taunted.
		static TauntableNPC Npc(Transform parent, Vector3 at)
		{
			GameObject go = P("Brawler", parent);
			go.transform.localPosition = at;
			Enemy brawler = go.AddComponent<Enemy>();
			Body(brawler, "Neutral");
			brawler.entityName = "Brawler";
			brawler.entityID = 4;
			brawler.maxHealth = 40;
			brawler.moveSpeed = 3;
			brawler.loot = new Loot(5, 2, 5);
			Melee(go, "Haymaker", 6);
			return go.AddComponent<TauntableNPC>();
		}
	}
}
