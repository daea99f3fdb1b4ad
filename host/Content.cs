// Does Unity's part: the game's content prefabs (characters, enemies, items, gear, enchants, buffs, their sets,
// the level sets and the random-map assets), built in code as the assets that Unity's editor would hold, with the
// fields that its inspector would set, at the plainest values that run the jobs. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using NsGear;
using NsMap;
using NsSkill;
using Object = UnityEngine.Object;

namespace Host
{
	public static partial class Content
	{
		/// <summary>
		/// Characters fills this with the Warrior alone, and Build treats players[0] as the sign
		/// that the prefabs already exist.
		/// </summary>
		public static Player[] players;                 // GameC.playerPrefabs
		/// <summary>
		/// After LevelSets appends LaterChapters there are five sets: [0] the intro, [1] and [2]
		/// from this file, and [3] and [4] chapters 3 and 4.
		/// </summary>
		public static LevelSet[] levelSets;             // GameC.descentLevels: [0] the intro, [1..] random levels
		public static GameObject waypointPrefab;        // GameC.wayPointPrefab
		public static Item healthPotion;                // DefaultStuff.healthPotionPrefab
		public static EnchantSet defaultEnchantSet;     // DefaultStuff.defaultEnchantSet
		public static ItemSetPrefab[] itemSets;         // IDManager.itemSets
		public static BuffSetPrefab[] buffSets;         // IDManager.buffSets
		public static EntitySet[] entitySets;           // IDManager.entitySets
		public static EnchantSet[] enchantSets;         // IDManager.enchantSets
		public static ShrineGear playerOpShrinebuff;    // DefaultStuff.prefabs.playerOpShrinebuff
		public static ComboSkillM comboSkills;          // GearManager.GetComboSkill reads the live one: a child of _GameControl

		// The other prefabs, for the families built later.
		static EntitySoundSet entitySounds;
		static Weapon shortSword;
		static Armor leatherArmor;
		static Boots wornBoots;
		static ItemSetPrefab startGear, vendorStock;
		static BuffSetPrefab shrineBlessings;
		static Enemy skeleton, skeletonLord, merchant;
		static EnemySet skeletons;
		static MapRandomGeneration crypt;

		/// <summary>
		/// P records every GameObject here, children included, so that Build's last pass can fill
		/// the null serialized fields of each one's MonoBehaviours.
		/// </summary>
		static readonly List<GameObject> made = new List<GameObject>();

		// Makes every content prefab; again only after EngineHost.Reset has destroyed them.
		public static void Build()
		{
			// Unity's Object bool test is false for a destroyed object, so once Reset has
			// destroyed the Warrior the guard lets Build run again; on the first call players is
			// still null.
			if (players != null && players[0]) return;
			// Emptied so the blanking pass sees only this build's objects and none of the
			// destroyed ones from an earlier build.
			made.Clear();
			// The order follows the reads between steps: Body needs entitySounds, Characters needs
			// startGear and healthPotion, MapAssets needs merchant, skeletons and skeletonLord,
			// and Chapter needs crypt, vendorStock, defaultEnchantSet and shrineBlessings.
			Sounds();
			Consumables();
			GearItems();
			ItemSets();
			Enchants();
			Buffs();
			ComboSkills();
			Characters();
			Enemies();
			MapAssets();
			Combat(); // ContentCombat.cs
			Gui(); // ContentGui.cs
			LevelSets();
			World(); // ContentWorld.cs
			CombatRooms(); // ContentCombat.cs
			// This runs last so it sees every field the builders set, and it only replaces nulls,
			// so no value set above is overwritten.
			foreach (GameObject go in made)
				foreach (Component c in go.GetComponents<Component>())
					if (c is MonoBehaviour) Blanks(c, 0);
		}

		/// <summary>
		/// One sound set that Body gives to every character and enemy.
		/// </summary>
		static void Sounds()
		{
			entitySounds = P("Entity Sounds").AddComponent<EntitySoundSet>();
			entitySounds.takeDmg = P("Sound Take Damage").AddComponent<SoundPrefab>();
			entitySounds.death = P("Sound Death").AddComponent<SoundPrefab>();
			entitySounds.aggro = P("Sound Aggro").AddComponent<SoundPrefab>();
		}

		static void Consumables()
		{
			GameObject go = P("Health Potion");
			ConsumableItem potion = go.AddComponent<ConsumableItem>();
			potion.itemID = 1;
			potion.itemName = "Health Potion";
			potion.descriptionText = "Restores 30 health.";
			potion.canStack = true;
			potion.isHealthPotion = true;
			// The 30 here matches the description text; the healing is on a separate RestoreHealth
			// component on the same object.
			go.AddComponent<RestoreHealth>().hpAmount = 30;
			healthPotion = potion;
		}

		/// <summary>
		/// Gives item IDs 2, 3, 4 and 9, after the potion's 1; the sets built in ItemSets make them
		/// findable by these IDs.
		/// </summary>
		static void GearItems()
		{
			GameObject go = P("Short Sword");
			shortSword = go.AddComponent<Weapon>();
			shortSword.itemID = 2;
			shortSword.itemName = "Short Sword";
			shortSword.gearType = Weapon.enWeaponType.smallWeapon;
			shortSword.isMelee = true;
			shortSword.worth = 10;
			// With no arguments, Mods gives a modifier set whose eight values are all 1.
			shortSword.modifiers = Mods();
			Melee(go, "Slash", 10);
			// An "Attach" child 0.8 forward of the sword's origin.
			P("Attach", go.transform).transform.localPosition = new Vector3(0, 0, 0.8f);

			leatherArmor = P("Leather Armor").AddComponent<Armor>();
			leatherArmor.itemID = 3;
			leatherArmor.itemName = "Leather Armor";
			leatherArmor.armorType = Armor.enArmorType.light;
			leatherArmor.worth = 10;
			// Mods(dmgTaken: 0.9f) becomes BuffModifiers(1, 1, 1, 1, 0.9, 1, 1, 1), so only the
			// fifth value changes.
			leatherArmor.modifiers = Mods(dmgTaken: 0.9f);

			wornBoots = P("Worn Boots").AddComponent<Boots>();
			wornBoots.itemID = 4;
			wornBoots.itemName = "Worn Boots";
			wornBoots.worth = 8;
			wornBoots.modifiers = Mods(speed: 1.1f);

			playerOpShrinebuff = P("Dragon's Favour").AddComponent<ShrineGear>();
			playerOpShrinebuff.itemID = 9; // the testing tool's F9 looks for the ID 9
			playerOpShrinebuff.itemName = "Dragon's Favour";
			// Passes all eight values positionally instead of using Mods, so each one can differ
			// from 1.
			playerOpShrinebuff.modifiers = new BuffModifiers(1.5f, 3, 3, 3, 0.3f, 0.5f, 1.5f, 1.5f);
		}

		// The sets that name the items (a saved character's items are found by ID in them).
		static void ItemSets()
		{
			// startGear is the Warrior's defaultStartGear, and vendorStock is every chapter's
			// itemsAvailable.
			startGear = ItemSet("Start Gear", shortSword, leatherArmor);
			vendorStock = ItemSet("Crypt Stock", shortSword, leatherArmor, wornBoots, healthPotion);
			// The third set holds only the shrine gear, so its ID 9 can be found like every other
			// item's.
			itemSets = new[] { startGear, vendorStock, ItemSet("Special Gear", playerOpShrinebuff) };
		}

		static void Enchants()
		{
			Enchant sharpened = P("Enchant Sharpened").AddComponent<Enchant>();
			sharpened.enchantID = 1;
			sharpened.offensiveOnly = true;
			sharpened.allowedSlots.weapon = true;
			sharpened.modifiers = new Enchant.EnchantModifiers { power = 1.25f };
			sharpened.prefix = "Sharpened";
			sharpened.suffix = "";

			Enchant haste = P("Enchant Haste").AddComponent<Enchant>();
			haste.enchantID = 2;
			// Unlike Sharpened, Haste gets a new slots object that allows four slots, and it is
			// not marked offensiveOnly.
			haste.allowedSlots = new Enchant.EnchantSlots { weapon = true, armor = true, trinket = true, boots = true };
			haste.modifiers = new Enchant.EnchantModifiers { castSpeed = 1.2f, cooldownRate = 1.2f };
			haste.prefix = "";
			haste.suffix = "of Haste";

			defaultEnchantSet = P("Basic Enchants").AddComponent<EnchantSet>();
			defaultEnchantSet.enchants = new[] { sharpened, haste };
			enchantSets = new[] { defaultEnchantSet };
		}

		static void Buffs()
		{
			shrineBlessings = P("Shrine Blessings").AddComponent<BuffSetPrefab>();
			// Buff IDs 1 and 2, each costing 10 (see Blessing).
			shrineBlessings.buffs = new[]
			{
				Blessing("Blessing of Might", 1, Mods(dmgDone: 1.15f)),
				Blessing("Blessing of Vigor", 2, Mods(healthReg: 1.5f, dmgTaken: 0.9f)),
			};
			buffSets = new[] { shrineBlessings };
		}

		// The combo skill (skill slot 1) that GearManager gives for the equipped weapon's type.
		static void ComboSkills()
		{
			GameObject go = P("Combo Skills");
			comboSkills = go.AddComponent<ComboSkillM>();
			// The skill and its helper share a child of the ComboSkillM object, not the manager's
			// own object.
			GameObject small = P("Combo Small Weapon", go.transform);
			// Power 18, then radius 2 and cooldown 4 replace the values MeleeAttack starts with.
			MeleeAttack strike = Melee(small, "Heavy Strike", 18);
			strike.radius = 2;
			strike.baseCoolDown = 4;
			ComboSkillHelper helper = small.AddComponent<ComboSkillHelper>();
			helper.weaponType = Weapon.enWeaponType.smallWeapon;
			helper.armorType = Armor.enArmorType.light;
			// The only helper built here, matching small weapons with light armor, is marked as
			// the backup.
			helper.isBackUp = true;
		}

		static void Characters()
		{
			GameObject go = P("Warrior");
			Player warrior = go.AddComponent<Player>();
			Body(warrior, "Player");
			warrior.entityName = "Warrior";
			warrior.maxHealth = 100;
			warrior.manaRegenRate = 1;
			warrior.healthRegenRate = 0.5f;
			warrior.moveSpeed = 5;
			warrior.defaultStartGear = startGear;
			// The same potion prefab listed twice gives two start items.
			warrior.startItems = new Item[] { healthPotion, healthPotion };
			// The marker gets a ParticleSystem; ContentCombat's Character gives this same marker
			// to the other players.
			warrior.targeting.targetingPrefab = P("Target Marker");
			warrior.targeting.targetingPrefab.AddComponent<ParticleSystem>();
			players = new[] { warrior };
		}

		static void Enemies()
		{
			skeleton = P("Skeleton").AddComponent<Enemy>();
			Body(skeleton, "Enemy");
			skeleton.entityName = "Skeleton";
			// Entity IDs 1 to 3 go to the skeleton, the lord and the merchant.
			skeleton.entityID = 1;
			skeleton.maxHealth = 30;
			skeleton.moveSpeed = 3;
			skeleton.loot = new Loot(3, 1, 4);
			Melee(skeleton.gameObject, "Bone Strike", 5);

			skeletonLord = P("Skeleton Lord").AddComponent<Enemy>();
			Body(skeletonLord, "Enemy");
			skeletonLord.entityName = "Skeleton Lord";
			skeletonLord.entityID = 2;
			skeletonLord.maxHealth = 120;
			skeletonLord.moveSpeed = 3;
			skeletonLord.loot = new Loot(20, 10, 15);
			skeletonLord.enemyVars.isBoss = true;
			Melee(skeletonLord.gameObject, "Crushing Blow", 9).radius = 2;
			skeletonLord.gameObject.AddComponent<BossDialog>().texts = "Who disturbs my rest?>Then join my ranks!";

			merchant = P("Merchant").AddComponent<Enemy>();
			// Tagged "Neutral", not "Enemy"; MapAssets gives its Vendor component to the outpost
			// as vendorPrefab.
			Body(merchant, "Neutral");
			merchant.entityName = "Merchant";
			merchant.entityID = 3;
			merchant.maxHealth = 80;
			merchant.moveSpeed = 3;
			Melee(merchant.gameObject, "Cudgel", 8);
			merchant.gameObject.AddComponent<Vendor>();

			skeletons = P("Skeletons").AddComponent<EnemySet>();
			// Only the plain skeleton goes to random enemy placement; the lord reaches the map
			// through crypt.bosses.
			skeletons.enemies = new[] { skeleton };
			skeletons.rarity = 1;

			EntitySet dwellers = P("Crypt Dwellers").AddComponent<EntitySet>();
			// All three Enemy prefabs, the merchant included, are listed in this ID set.
			dwellers.entities = new Entity[] { skeleton, skeletonLord, merchant };
			entitySets = new[] { dwellers };
		}

		// Tiles, rooms, waypoint, shrine, book and prop, and the random map that puts them together.
		static void MapAssets()
		{
			// The floor box is 0.4 high and centred at y = -0.25, so it spans y -0.45 to -0.05 and
			// its top stays under y = 0.
			GameObject floor = Tile("Floor", "Floor", new Vector3(0, -0.25f, 0), new Vector3(3, 0.4f, 3));
			// The wall box is 3 × 4 × 0.5 around the origin, spanning y -2 to 2.
			GameObject wall = Tile("Wall", "WallTile", Vector3.zero, new Vector3(3, 4, 0.5f));
			TilePair stone = P("Stone Tiles").AddComponent<TilePair>();
			stone.floor = floor;
			stone.wall = wall;
			stone.pathPreference = 1;
			GameObject rubble = P("Rubble");
			rubble.AddComponent<PropPrefab>().placement = enPropPlacement.ground;
			TileSet cryptTiles = P("Crypt Tiles").AddComponent<TileSet>();
			cryptTiles.tiles = new[] { stone };
			cryptTiles.props = new[] { rubble };

			GameObject go = P("Waypoint");
			Waypoint waypoint = go.AddComponent<Waypoint>();
			waypoint.index = -1; // not one of a scene's four placed waypoints, which SceneInitializer replaces by this prefab
			waypoint.psColorUnvisited = new Color(0.3f, 0.8f, 1f);
			waypoint.psColorVisited = new Color(0.3f, 1f, 0.3f);
			waypoint.psColorCantLeave = Color.red;
			waypoint.PsColorUnConnected = new Color(0.5f, 0.5f, 0.5f);
			SphereCollider trigger = go.AddComponent<SphereCollider>();
			trigger.isTrigger = true;
			// Centred 1 up with radius 1, the trigger covers y 0 to 2 above the waypoint's origin.
			trigger.center = new Vector3(0, 1, 0);
			trigger.radius = 1;
			P("Particles", go.transform).AddComponent<ParticleSystem>();
			waypointPrefab = go;

			// Plain room prefab that becomes crypt.roomPrefab below.
			Room room = NewRoom<Room>("Room");

			Book book = P("Old Book").AddComponent<Book>();
			book.interactionText = "Read the old book";
			book.dialog = Dialog("Book Text", "An Old Book", "The dead do not rest in the crypt.");

			OutPostRoom outpost = NewRoom<OutPostRoom>("Outpost");
			outpost.roomName = "Outpost";
			outpost.placementPreference.connectedRoomsPreference = 1;
			outpost.vendorPosition = P("Vendor Position", outpost.transform).transform;
			outpost.vendorPosition.localPosition = new Vector3(1.5f, 0, 4.5f);
			outpost.vendorPrefab = merchant.GetComponent<Vendor>();
			// Find("Props") depends on NewRoom having made the "Props" child of every room.
			Book shelf = P("Book", outpost.transform.Find("Props")).AddComponent<Book>();
			// The shelf copies only the interaction text; it gets no dialog of its own here.
			shelf.interactionText = book.interactionText;
			shelf.transform.localPosition = new Vector3(-3, 0, 4.5f);

			Shrine shrine = P("Dragon Shrine").AddComponent<Shrine>();

			crypt = P("Crypt Map").AddComponent<MapRandomGeneration>();
			// The crypt map's settings follow, and CoreMap in ContentFlow copies all its public
			// fields.
			crypt.alwaysUseThisForGeneration = true;
			crypt.roomPrefab = room;
			crypt.tileSets = new[] { cryptTiles };
			crypt.roomAmount = 8;
			crypt.enemySets = new[] { skeletons };
			crypt.enemyAmount = new IntWithRange { baseValue = 3, variance = 1 };
			crypt.bosses = new[] { skeletonLord };
			crypt.shrinePrefab = shrine;
			crypt.outPostPrefab = outpost;
			crypt.bookPrefab = book;
			crypt.roomConnectedness = 1;
			crypt.centerBias = 1;
			crypt.propAmount = new IntWithRange { baseValue = 2, variance = 1 };
		}

		static void LevelSets()
		{
			// The intro names a scene instead of a random map.
			LevelSet intro = P("Chapter 0 Intro").AddComponent<LevelSet>();
			intro.levels = new[] { new LevelSet.Level { sceneName = "D0_Intro" } };
			levelSets = new[]
			{
				intro,
				Chapter("Chapter 1 The Crypt", "The Crypt", "The stairs lead down into the crypt.>Clear the way to its lord."),
				Chapter("Chapter 2 The Deep Crypt", "The Deep Crypt", "Deeper still, the dead grow stronger."),
			};
			// Concat keeps the three sets in order and adds chapters 3 and 4 after them.
			levelSets = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(levelSets, LaterChapters())); // ContentFlow.cs
		}

		// A chapter of two random crypt levels, with the crypt's vendor stock, enchants and shrine blessings.
		static LevelSet Chapter(string name, string title, string startText)
		{
			// Each call makes its own set and its own two dialogs, named after the chapter, so
			// chapters share none of these objects.
			LevelSet set = P(name).AddComponent<LevelSet>();
			DialogPrefab start = Dialog(name + " Start", title, startText);
			DialogPrefab book = Dialog(name + " Book", "An Old Book", "Those who went down before you left no names.");
			LevelSet.Level level = new LevelSet.Level { randomMap = crypt, roomStartDialogPrefab = start, bookDialog = book };
			// Both levels use the same crypt map and the same dialogs.
			set.levels = new[] { level, level };
			set.itemsAvailable = vendorStock;
			set.enchantsAvailable = defaultEnchantSet;
			set.shrineBuffsAvailable = shrineBlessings;
			// Three items with variance 1, the same base and variance as the crypt's enemyAmount.
			set.amountOfItems = new IntWithRange { baseValue = 3, variance = 1 };
			return set;
		}

		// Collider, rigidbody, an AnimationHelper with the model (Animation) and the Armature bones it looks up by
		// name, a head light and the sounds: what every character prefab has.
		static void Body(Entity entity, string tag)
		{
			GameObject go = entity.gameObject;
			// Callers pass "Player", "Enemy" or "Neutral".
			go.tag = tag;
			CapsuleCollider col = go.AddComponent<CapsuleCollider>();
			col.center = new Vector3(0, 1, 0);
			col.radius = 0.5f;
			col.height = 2;
			go.AddComponent<Rigidbody>();
			go.AddComponent<AnimationHelper>();
			GameObject model = P("Model", go.transform);
			model.AddComponent<Animation>();
			Transform armature = P("Armature", model.transform).transform;
			// Heights add up along the chain: Pelvis sits at y 1 under Armature, then Spine0 at
			// 1.2, Spine1 at 1.35, Spine2 at 1.5, Neck at 1.6 and Head at 1.75.
			Transform spine = Bone("Spine0", Bone("Pelvis", armature, 0, 1, 0), 0, 0.2f, 0);
			Bone("Head", Bone("Neck", Bone("Spine2", Bone("Spine1", spine, 0, 0.15f, 0), 0, 0.15f, 0), 0, 0.1f, 0), 0, 0.15f, 0);
			// Attach_Shield has zero offset, so it sits exactly on the left wrist bone, 0.4 left,
			// 1 up and 0.2 forward.
			Bone("Attach_Shield", Bone("WristIK_L", armature, -0.4f, 1, 0.2f), 0, 0, 0);
			Bone("WristIK_R", armature, 0.4f, 1, 0.2f);
			Bone("FootIK_L", armature, -0.15f, 0, 0);
			Bone("FootIK_R", armature, 0.15f, 0, 0);
			P("Head Light", go.transform).AddComponent<Light>().transform.localPosition = new Vector3(0, 3, 0);
			// Set after the components are added; callers that set maxMana after Body, like
			// ContentCombat's Character with 20, override it.
			entity.maxMana = 10;
			entity.defaultBuffs = Mods();
			entity.soundSet = entitySounds;
		}

		/// <summary>
		/// Returns the transform so calls can nest and build a chain of bones.
		/// </summary>
		static Transform Bone(string name, Transform parent, float x, float y, float z)
		{
			Transform bone = P(name, parent).transform;
			bone.localPosition = new Vector3(x, y, z);
			return bone;
		}

		// A melee skill at MeleeAttack's own range, radius and timings; its power is the damage of a hit.
		static MeleeAttack Melee(GameObject go, string name, float power)
		{
			MeleeAttack skill = go.AddComponent<MeleeAttack>();
			skill.skillName = name;
			// A 1×1 texture serves as the icon.
			skill.skillIcon = new Texture2D(1, 1);
			skill.power = power;
			return skill;
		}

		// A room of random tiles: the Grid (tiles under "Tiles", four waypoints), "Enemies" and "Props", and the
		// box (a trigger) that says which points are in the room; rooms stand 45 apart.
		static T NewRoom<T>(string name) where T : Room
		{
			GameObject go = P(name);
			T room = go.AddComponent<T>();
			NsMap.Grid grid = go.AddComponent<NsMap.Grid>();
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The trigger box is 40 × 10 × 40 around (1.5, 0, 1.5), so it spans x and z from -18.5
			// to 21.5.
			box.center = new Vector3(1.5f, 0, 1.5f);
			box.size = new Vector3(40, 10, 40);
			room.enemyParent = P("Enemies", go.transform).transform;
			P("Props", go.transform);
			grid.tileParent = P("Tiles", go.transform).transform;
			// The four slots start null; Blanks leaves them that way, because Waypoint is a Unity
			// Object and not a serializable class of the game.
			grid.wayPoints = new Waypoint[4];
			grid.randomThings = new NsMap.Grid.RandomThings
			{
				isRandomGenerated = true,
				size = 5,
				tileMaxAmount = new IntWithRange { baseValue = 40, variance = 8 },
				tileRatio = 0.7f,
			};
			return room;
		}

		// A floor or wall tile: a placeholder mesh and, on the layer "Wall", the box that the game's rays look for
		// (the floor's box lies just under y = 0, so rays along the floor meet only the walls).
		static GameObject Tile(string name, string tag, Vector3 center, Vector3 size)
		{
			GameObject go = P(name);
			go.tag = tag;
			// NameToLayer needs a layer named "Wall" in the project.
			go.layer = LayerMask.NameToLayer("Wall");
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			return go;
		}

		static ItemSetPrefab ItemSet(string name, params Item[] items)
		{
			ItemSetPrefab set = P(name).AddComponent<ItemSetPrefab>();
			// Keeps the params array as given, so the items stay in call order.
			set.items = items;
			return set;
		}

		static BuyableBuffPrefab Blessing(string name, int id, BuffModifiers mods)
		{
			BuyableBuffPrefab blessing = P(name).AddComponent<BuyableBuffPrefab>();
			blessing.buffId = id;
			// Every blessing costs 10, and the buff's name is the prefab's name.
			blessing.buff = new BuyableBuff { buffName = name, worth = 10, buffMods = mods };
			return blessing;
		}

		static DialogPrefab Dialog(string name, string title, string texts)
		{
			DialogPrefab dialog = P(name).AddComponent<DialogPrefab>();
			dialog.title = title;
			dialog.texts = texts;
			return dialog;
		}

		static BuffModifiers Mods(float speed = 1, float healthReg = 1, float dmgDone = 1, float dmgTaken = 1)
		{
			// The named parameters fill places 1, 2, 4 and 5, and places 3, 6, 7 and 8 stay at 1;
			// for example, Mods(healthReg: 1.5f, dmgTaken: 0.9f) gives (1, 1.5, 1, 1, 0.9, 1, 1,
			// 1).
			return new BuffModifiers(speed, healthReg, 1, dmgDone, dmgTaken, 1, 1, 1);
		}

		static GameObject P(string name, Transform parent = null)
		{
			// Every prefab, child or root, goes through here so that made lists it.
			GameObject go = EngineHost.NewPrefab(name, parent);
			made.Add(go);
			return go;
		}

		// What Unity's serializer gives every asset: no serialized string, array, list or [Serializable] class of
		// the game's left null (left null only where such a class has no parameterless constructor).
		static object Blanks(object o, int depth)
		{
			// Walks from the runtime type up through its base types and stops before MonoBehaviour
			// or object; DeclaredOnly makes each level read only its own fields.
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Keeps only the fields Unity would serialize: public or marked
					// SerializeField, not readonly, and not marked NonSerialized.
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(o);
					// A null field gets a blank value, while a non-null serializable object or
					// array of them is filled recursively; depth stops at 7 so types that contain
					// themselves do not recurse without end.
					if (v == null) v = Blank(f.FieldType, depth);
					else if (GameSerializable(f.FieldType) && depth < 7) v = Blanks(v, depth + 1);
					else if (v is Array a && GameSerializable(f.FieldType.GetElementType()) && depth < 7)
						for (int i = 0; i < a.Length; i++) a.SetValue(a.GetValue(i) == null ? null : Blanks(a.GetValue(i), depth + 1), i);
					// Writing back matters for struct fields, because GetValue returns a boxed
					// copy that Blanks changes in place; when Blank returns null, the field is
					// left alone.
					if (v != null) f.SetValue(o, v);
				}
			return o;
		}

		static object Blank(Type t, int depth)
		{
			// For example, a null string[] field becomes a zero-length string[], and a null
			// List<int> becomes an empty list.
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			// Any other type, Unity Object references among them, gives null and so stays unset.
			if (GameSerializable(t) && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null) return Blanks(Activator.CreateInstance(t), depth + 1);
			return null;
		}

		static bool GameSerializable(Type t)
		{
			// Only concrete [Serializable] types from the assembly that holds Player count;
			// delegates and UnityEngine.Object types do not.
			return t.Assembly == typeof(Player).Assembly && t.IsDefined(typeof(SerializableAttribute), false)
				&& !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}
	}
}
