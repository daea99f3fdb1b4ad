// Does Unity's part: the persistent `_GameControl` prefab and the GUI prefabs, built in code as Unity's editor would
// hold them (the fields set as the inspector would set them, plainest values, blank placeholder art).
using NsGUI;
using NsMap;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Build must finish before Instantiate is called, because prefab is only assigned as Build's
	/// last step and Instantiate clones whatever prefab holds.
	/// </summary>
	public static class GameControl
	{
		// The `_GameControl` prefab: every scene holds an instance (GameC keeps the first one alive).
		public static GameObject prefab;

		// Builds the GUI prefabs and `_GameControl` (after Content.Build).
		public static void Build()
		{
			// The transform t is the parent for the player GUI, the character menu and the small
			// menu built at the end, so those canvases are part of the prefab and are cloned with
			// each instance.
			GameObject root = EngineHost.NewPrefab("_GameControl");
			Transform t = root.transform;

			// Added first: the code fetches these in the Awakes of the others.
			DefaultStuff defaults = root.AddComponent<DefaultStuff>();
			// SetDefaultStuff also builds the shrine, vendor, health bar and level-cleared
			// prefabs. It copies Content.playerOpShrinebuff, Content.defaultEnchantSet and
			// Content.healthPotion, so it gets whatever those fields hold at this moment.
			SetDefaultStuff(defaults);

			GUIControl gui = root.AddComponent<GUIControl>();
			gui.customSkin = new GUISkin();
			gui.defaultStyle = new GUIStyle();
			// The skin and styles are fresh empty instances. The loading screen's texture is a 1x1
			// blank from Blank.
			gui.loadingScreen = new GUIControl.LoadingScreenStuff { texture = Blank(), text = "Loading...", pos = new Vector2(0.1f, 0.85f), style = new GUIStyle() };

			// These three components get no fields set here, so they keep their defaults.
			root.AddComponent<SettingManager>();
			root.AddComponent<GameTime>();
			root.AddComponent<SoundManager>();

			DialogC dialog = root.AddComponent<DialogC>();
			dialog.dialogBgTex = Blank();
			dialog.dialogTextStyle = new GUIStyle { fontSize = 20 };

			// IDManager gets the arrays Content holds right now. Content.World replaces itemSets
			// and enchantSets with new arrays (Concat plus ToArray), so World must have run
			// already, or IDManager would keep the older arrays without the runed blade, Dragon's
			// Fang and the crypt enchants.
			IDManager ids = root.AddComponent<IDManager>();
			ids.itemSets = Content.itemSets;
			ids.buffSets = Content.buffSets;
			ids.entitySets = Content.entitySets;
			ids.enchantSets = Content.enchantSets;

			root.AddComponent<PlayerDataSaving>();
			root.AddComponent<HelpGUI>();
			root.AddComponent<WriteInfoToTextFile>();
			root.AddComponent<MiniMenu>();

			MapGUI map = root.AddComponent<MapGUI>();
			map.bgColor = new Color(0f, 0f, 0f, 0.5f);
			map.waypointColor = Color.white;
			map.roomActiveColor = new Color(0.9f, 0.8f, 0.3f, 0.8f);
			map.roomDiscoveredColor = new Color(0.6f, 0.6f, 0.6f, 0.7f);
			map.roomUnDiscoveredColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
			map.style = new GUIStyle();

			GameC game = root.AddComponent<GameC>();
			// The same timing rule holds here: Content.Shaper swaps players for a new array, so
			// playerPrefabs includes the Shaper only if the Shaper was added before this
			// assignment.
			game.descentLevels = Content.levelSets;
			game.playerPrefabs = Content.players;
			game.wayPointPrefab = Content.waypointPrefab;
			game.eventSystemPrefab = EventSystemPrefab();
			game.defeatWindowPrefab = DefeatWindowPrefab();
			game.lootGainMultipliers = new LootGainMultipliers();
			// The list starts empty instead of null, so GameC can add to it at once.
			game.defeatedEnemyIDs = new System.Collections.Generic.List<int>();
			game.randomGenerationEnabled = true;
			game.questsEnabled = true;
			// This is true only when the variable is exactly "1". If it is unset,
			// GetEnvironmentVariable returns null, which compares false, as does any other value.
			game.isDemoVersion = System.Environment.GetEnvironmentVariable("DESCENT_DEMO") == "1";   // the demo build's flag

			PlayerGUIPrefab(t);
			CharacterMenuPrefab(t);
			// SmallMenu receives game so that its main-menu button can call GoToMainMenu on this
			// root's own GameC.
			SmallMenuPrefab(t, game);

			prefab = root;
		}

		// A live `_GameControl` for a scene (named as in the scene, so GameObject.Find finds it).
		public static GameObject Instantiate()
		{
			// Unity names a clone after its source with "(Clone)" appended, which is why the name
			// is reset on the next line.
			GameObject go = Object.Instantiate(prefab);
			go.name = "_GameControl";
			return go;
		}

		/// <summary>
		/// Each call makes a new 1x1 texture, so no two fields share a texture instance.
		/// </summary>
		static Texture2D Blank() { return new Texture2D(1, 1); }

		static void SetDefaultStuff(DefaultStuff d)
		{
			d.skillIcon = Blank();
			d.itemIcon = Blank();
			d.weaponIcon = Blank();
			d.armorIcon = Blank();
			d.loadingScreenImage = Blank();
			// All six map icons and the three default sounds are separate placeholders. Each Sound
			// call makes its own prefab.
			d.mapIcons = new DefaultStuff.MapIcons { entrance = Blank(), outPost = Blank(), shrine = Blank(), boss = Blank(), special = Blank(), quest = Blank() };
			d.sounds = new DefaultStuff.DefaultSounds { wayPoint = Sound("Waypoint sound"), buttonPress = Sound("Button sound"), interact = Sound("Interact sound") };
			// Each SoundSet call makes five prefabs: the set itself and four sounds named after
			// it. For example, "Blade sounds" yields "Blade sounds: hit".
			d.skillSoundSets = new DefaultStuff.DefaultSkillSoundSets
			{
				blade = SoundSet("Blade sounds"), blunt = SoundSet("Blunt sounds"), spell = SoundSet("Spell sounds"),
				dash = SoundSet("Dash sounds"), buff = SoundSet("Buff sounds"),
			};
			d.buffEffects = new DefaultStuff.DefaultBuffEffects
			{
				stunned = Particles("Stunned effect"), speed = Particles("Speed effect"), absorb = Particles("Absorb effect"), slow = Particles("Slow effect"),
			};
			d.defaultDamageTakenEffect = Particles("Damage taken effect");
			d.guiStyles = new DefaultStuff.DefaultGUIStyles
			{
				damageFloatingText = Style("Damage text style"), healingFloatingText = Style("Healing text style"),
				floatingText = Style("Floating text style"), toolTip = Style("Tooltip style"),
			};
			d.defaultBgImages = new DefaultStuff.DefaultBgImages { shrineBg = Blank(), shopBg = Blank() };
			// Four of these prefabs are built here as new roots with no parent, so they stay
			// separate from _GameControl. Only playerOpShrinebuff comes from Content.
			d.prefabs = new DefaultStuff.DefaultPrefabs
			{
				shrineGUI = ShrineGUIPrefab(),
				vendorGUI = VendorGUIPrefab(),
				playerOpShrinebuff = Content.playerOpShrinebuff,
				levelClearMessage = LevelClearedPrefab(),
				roundShadowObj = EngineHost.NewPrefab("Round shadow"),
				groundParticlesObj = Particles("Ground particles"),
			};
			d.defaultEnchantSet = Content.defaultEnchantSet;
			d.healthBarPrefab = HealthBarPrefab();
			// The health potion is the same object that Content gives RestoreHealth's healing
			// light.
			d.healthPotionPrefab = Content.healthPotion;
		}

		static SoundPrefab Sound(string name)
		{
			return EngineHost.NewPrefab(name).AddComponent<SoundPrefab>();
		}

		static SkillSoundSet SoundSet(string name)
		{
			SkillSoundSet set = EngineHost.NewPrefab(name).AddComponent<SkillSoundSet>();
			set.casting = Sound(name + ": casting");
			set.castFinish = Sound(name + ": cast finish");
			set.hit = Sound(name + ": hit");
			set.specialEffect = Sound(name + ": special");
			return set;
		}

		static GameObject Particles(string name)
		{
			GameObject go = EngineHost.NewPrefab(name);
			// Only the particle lifetime is set, to one second. All other particle settings stay
			// at Unity's defaults.
			go.AddComponent<ParticleSystem>().startLifetime = 1f;
			return go;
		}

		static GUIStylePrefab Style(string name)
		{
			GUIStylePrefab s = EngineHost.NewPrefab(name).AddComponent<GUIStylePrefab>();
			// Every floating-text and tooltip style gets font size 20, the same size as the dialog
			// text style.
			s.style = new GUIStyle { fontSize = 20 };
			return s;
		}

		static GameObject EventSystemPrefab()
		{
			GameObject go = EngineHost.NewPrefab("EventSystem");
			// The prefab holds only the EventSystem component.
			go.AddComponent<EventSystem>();
			return go;
		}

		// ---- the uGUI prefabs

		static DefeatWindow DefeatWindowPrefab()
		{
			// The defeat window is a root canvas of its own. Only the score text and the restart
			// button are kept in fields; the title and the main-menu button are reached only
			// through the hierarchy.
			GameObject canvas = Ui.Canvas("DefeatWindow");
			DefeatWindow w = canvas.AddComponent<DefeatWindow>();
			Ui.Text(canvas.transform, "Title", "<size=40>You have been defeated</size>");
			w.scoreText = Ui.Text(canvas.transform, "Score", "");
			w.restartButton = Ui.Button(canvas.transform, "Restart", w, "RestartLevel");
			Ui.Button(canvas.transform, "Main menu", w, "GoToMenu");
			return w;
		}

		static void PlayerGUIPrefab(Transform parent)
		{
			GameObject canvas = Ui.Canvas("PlayerGUI", parent);
			PlayerGUI p = canvas.AddComponent<PlayerGUI>();
			canvas.GetComponent<Canvas>().enabled = false;   // shown by PlayerGUI.Update while a player is in a battle scene
			// In uGUI, later siblings draw over earlier ones. So the absorb slider draws over
			// health, and health draws over restorable health.
			p.restorableHealth = Ui.Slider(canvas.transform, "Restorable health");
			p.health = Ui.Slider(canvas.transform, "Health");
			p.absorb = Ui.Slider(canvas.transform, "Absorb");
			// Each value follows a label (where the art would have an icon).
			Ui.Text(canvas.transform, "Health label", "Health");
			p.healthText = Ui.Text(canvas.transform, "Health text", "");
			p.mana = Ui.Slider(canvas.transform, "Mana");
			Ui.Text(canvas.transform, "Mana label", "Mana");
			p.manaText = Ui.Text(canvas.transform, "Mana text", "");
			p.experience = Ui.Slider(canvas.transform, "Experience");
			p.experienceText = Ui.Text(canvas.transform, "Experience text", "");
			Ui.Text(canvas.transform, "Potions label", "Potions");
			p.potionText = Ui.Text(canvas.transform, "Potions", "");
			Ui.Text(canvas.transform, "Gold label", "Gold");
			p.moneyText = Ui.Text(canvas.transform, "Gold", "");
			Ui.Text(canvas.transform, "Essence label", "Essence");
			p.essenceText = Ui.Text(canvas.transform, "Essence", "");
			Transform bar = Ui.Rect("Skill bar", canvas.transform).transform;
			// The skill bar has exactly six slots, and skillRects has the same length.
			p.skillRects = new SkillRect[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject go = Ui.Rect("Skill " + (i + 1), bar);
				SkillRect r = go.AddComponent<SkillRect>();
				r.img = go.AddComponent<Image>();
				r.toolTip = go.AddComponent<ToolTip>();
				// HoverTip wires pointer enter and exit on the slot to its own ToolTip's
				// StartHover and EndHover.
				Content.HoverTip(go, r.toolTip);
				Ui.Image(go.transform, "Cooldown");
				r.noMana = Ui.Image(go.transform, "No mana");
				p.skillRects[i] = r;
			}
		}

		static void CharacterMenuPrefab(Transform parent)
		{
			GameObject canvas = Ui.Canvas("Character Menu", parent);
			// The MultiMenu here has a single panel, so menues holds one entry.
			MultiMenu multi = canvas.AddComponent<MultiMenu>();
			CharacterMenuNew menu = canvas.AddComponent<CharacterMenuNew>();
			GameObject panel = Ui.Rect("Character panel", canvas.transform);
			multi.menues = new[] { panel };
			multi.otherStuff = new GameObject[0];
			multi.firstMenuIndex = -1;
			// Hidden until MultiMenu.Start shows it (the panel stays active: CharacterMenuNew.Awake finds its slots).
			canvas.GetComponent<Canvas>().enabled = false;
			Ui.Text(panel.transform, "Title", "<size=28>Character</size>");
			string[] filters = { "All", "Weapons", "Armor", "Trinkets", "Boots", "Other" };
			for (int i = 0; i < filters.Length; i++)
				Ui.Button(panel.transform, filters[i], menu, "SetType", i);
			menu.equipmentParent = Ui.Rect("Equipment", panel.transform).GetComponent<RectTransform>();
			string[] equipment = { "Weapon", "Armor", "Trinket", "Shrine", "Boots", "Helmet" };
			// This makes six equipment slots, followed by twenty inventory slots under a separate
			// parent.
			foreach (string slot in equipment) Slot(menu.equipmentParent, slot + " slot");
			menu.inventoryParent = Ui.Rect("Inventory", panel.transform).GetComponent<RectTransform>();
			for (int i = 0; i < 20; i++) Slot(menu.inventoryParent, "Inventory slot " + (i + 1));
			menu.inventoryScrollbar = Ui.Rect("Inventory scrollbar", panel.transform).AddComponent<Scrollbar>();
			// Close calls Activate with false.
			Ui.Button(panel.transform, "Close", menu, "Activate", false);
		}

		// A slot is clicked by its name ("Inventory slot 3"); right click drops (InventorySlot.OnGUI).
		static void Slot(Transform parent, string name)
		{
			GameObject go = Ui.Rect(name, parent);
			// The plain Image is added before the Button on the same object. The Icon child image
			// is the one kept in slot.icon.
			go.AddComponent<Image>();
			InventorySlot slot = go.AddComponent<InventorySlot>();
			slot.icon = Ui.Image(go.transform, "Icon");
			slot.itemToolTip = go.AddComponent<ToolTip>();
			Content.HoverTip(go, slot.itemToolTip);
			slot.stackText = Ui.Text(go.transform, "Stacks", "");
			Button b = go.AddComponent<Button>();
			// A left click calls Use on this slot.
			b.onClick.AddPersistentListener(slot, "Use");
		}

		static void SmallMenuPrefab(Transform parent, GameC game)
		{
			GameObject canvas = Ui.Canvas("Small Menu", parent);
			MultiMenu multi = canvas.AddComponent<MultiMenu>();
			SmallMenu menu = canvas.AddComponent<SmallMenu>();
			GameObject main = Ui.Rect("Menu panel", canvas.transform);
			GameObject settings = Ui.Rect("Settings panel", canvas.transform);
			// The menu order matters: index 0 is the main panel and 1 is settings, which matches
			// the ActivateMenu arguments of the Settings and Back buttons below.
			multi.menues = new[] { main, settings };
			multi.otherStuff = new GameObject[0];
			multi.firstMenuIndex = -1;
			// Both panels start inactive in the prefab.
			main.SetActive(false);
			settings.SetActive(false);

			Ui.Text(main.transform, "Title", "<size=32>Menu</size>");
			Ui.Button(main.transform, "Resume", menu, "ToggleOn", false);
			Ui.Button(main.transform, "Settings", multi, "ActivateMenu", 1);
			Button toMenu = Ui.Button(main.transform, "Main menu", menu, "ToggleOn", false);
			// This button gets a second listener, so one click both closes the menu through
			// ToggleOn(false) and calls GameC.GoToMainMenu.
			toMenu.onClick.AddPersistentListener(game, "GoToMainMenu");
			Ui.Button(main.transform, "Quit game", menu, "ExitGame");

			SettingsPanel(settings.transform);
			Ui.Button(settings.transform, "Back", multi, "ActivateMenu", 0);
		}

		// The settings of SettingsMenu, DifficultySlider and BrightnessDisplayColorChanger, wired as in the inspector.
		public static void SettingsPanel(Transform panel)
		{
			// SettingsMenu sits on the panel object itself. The method is public, so it can fill
			// any panel transform it is given.
			SettingsMenu s = panel.gameObject.AddComponent<SettingsMenu>();
			Ui.Text(panel, "Title", "<size=28>Settings</size>");
			Ui.Text(panel, "Brightness label", "Brightness");
			s.brightnessSlider = Ui.Slider(panel, "Brightness");
			// The brightness slider has two listeners: SettingsMenu.ChangeBrightness and the color
			// changer's ChangeColor.
			s.brightnessSlider.onValueChanged.AddPersistentListener(s, "ChangeBrightness");
			// The color changer lives on the slider's own object and holds both the slider and the
			// sample image it recolors.
			BrightnessDisplayColorChanger bright = s.brightnessSlider.gameObject.AddComponent<BrightnessDisplayColorChanger>();
			bright.slider = s.brightnessSlider;
			bright.img = Ui.Image(panel, "Brightness sample");
			s.brightnessSlider.onValueChanged.AddPersistentListener(bright, "ChangeColor");
			Ui.Text(panel, "Master volume label", "Master volume");
			s.masterVolumeSlider = Ui.Slider(panel, "Master volume");
			s.masterVolumeSlider.onValueChanged.AddPersistentListener(s, "ChangeMasterVolume");
			Ui.Text(panel, "Music volume label", "Music volume");
			s.musicVolumeSlider = Ui.Slider(panel, "Music volume");
			s.musicVolumeSlider.onValueChanged.AddPersistentListener(s, "ChangeMusicVolume");
			Ui.Text(panel, "Effect volume label", "Effect volume");
			s.effectVolumeSlider = Ui.Slider(panel, "Effect volume");
			s.effectVolumeSlider.onValueChanged.AddPersistentListener(s, "ChangeEffectVolume");
			GameObject diff = Ui.Rect("Difficulty", panel);
			DifficultySlider d = diff.AddComponent<DifficultySlider>();
			d.text = Ui.Text(diff.transform, "Difficulty text", "Difficulty: ");
			// Difficulty is driven by a Scrollbar rather than a Slider, and its value changes call
			// ChangeDifficulty.
			d.bar = Ui.Rect("Difficulty bar", diff.transform).AddComponent<Scrollbar>();
			d.bar.onValueChanged.AddPersistentListener(d, "ChangeDifficulty");
		}

		static VendorGUI VendorGUIPrefab()
		{
			GameObject canvas = Ui.Canvas("Shop GUI");
			VendorGUI v = canvas.AddComponent<VendorGUI>();
			v.canvas = canvas.GetComponent<Canvas>();
			Ui.Text(canvas.transform, "Title", "<size=32>Shop</size>");
			v.itemListObj = Ui.Rect("Items", canvas.transform).GetComponent<RectTransform>();
			v.itemDescription = Ui.Text(canvas.transform, "Description", "");
			v.itemBgImg = Ui.Image(canvas.transform, "Item image");
			v.skillsTitle = Ui.Text(canvas.transform, "Skills title", "Skills");
			v.skill1 = Ui.Image(canvas.transform, "Skill 1");
			v.skill1.gameObject.AddComponent<ToolTip>();
			v.skill2 = Ui.Image(canvas.transform, "Skill 2");
			v.skill2.gameObject.AddComponent<ToolTip>();
			v.moneyText = Ui.Text(canvas.transform, "Gold", "");
			// The buy button calls SellItem on the vendor GUI itself.
			v.buyingButton = Ui.Button(canvas.transform, "Buy", v, "SellItem");
			Ui.Button(canvas.transform, "Leave", v, "ToggleOn", false);

			// The item button is a separate root template with no parent, stored as
			// itemSelectButtonPrefab. Each click calls Select on that button's own
			// VendorGUIButton.
			GameObject b = Ui.Rect("Item button");
			VendorGUIButton vb = b.AddComponent<VendorGUIButton>();
			vb.nameText = Ui.Text(b.transform, "Name", "");
			b.AddComponent<Button>().onClick.AddPersistentListener(vb, "Select");
			v.itemSelectButtonPrefab = vb;
			return v;
		}

		/// <summary>
		/// This mirrors the vendor GUI but shows essence instead of gold and has no skill images.
		/// Its button template is likewise a parentless root.
		/// </summary>
		static ShrineGUIn ShrineGUIPrefab()
		{
			GameObject canvas = Ui.Canvas("Shrine GUI");
			ShrineGUIn s = canvas.AddComponent<ShrineGUIn>();
			s.canvas = canvas.GetComponent<Canvas>();
			Ui.Text(canvas.transform, "Title", "<size=32>Shrine</size>");
			s.itemListObj = Ui.Rect("Blessings", canvas.transform).GetComponent<RectTransform>();
			s.itemDescription = Ui.Text(canvas.transform, "Description", "");
			s.itemBgImg = Ui.Image(canvas.transform, "Blessing image");
			s.essenceText = Ui.Text(canvas.transform, "Essence", "");
			s.buyingButton = Ui.Button(canvas.transform, "Ask for this blessing", s, "SellItem");
			Ui.Button(canvas.transform, "Leave", s, "ToggleOn", false);

			GameObject b = Ui.Rect("Blessing button");
			ShrineGUIButton sb = b.AddComponent<ShrineGUIButton>();
			sb.nameText = Ui.Text(b.transform, "Name", "");
			b.AddComponent<Button>().onClick.AddPersistentListener(sb, "Select");
			s.itemSelectButtonPrefab = sb;
			return s;
		}

		static HealthBarNewUI HealthBarPrefab()
		{
			GameObject canvas = Ui.Canvas("Health bar");
			HealthBarNewUI h = canvas.AddComponent<HealthBarNewUI>();
			h.hpSlider = Ui.Slider(canvas.transform, "Health");
			// The fill image is a child of the health slider, not of the canvas.
			h.fill = Ui.Image(h.hpSlider.transform, "Fill");
			h.absorbSlider = Ui.Slider(canvas.transform, "Absorb");
			Ui.Text(canvas.transform, "Label", "Enemy health");   // a label where the art would have the bar's frame
			return h;
		}

		static LevelClearedMessage LevelClearedPrefab()
		{
			GameObject canvas = Ui.Canvas("Level cleared message");
			LevelClearedMessage m = canvas.AddComponent<LevelClearedMessage>();
			Ui.Image(canvas.transform, "Banner");
			Ui.Text(canvas.transform, "Text", "<size=48>Level cleared</size>");
			// The gradient is a new default Gradient, and the sound gets its own prefab from
			// Sound.
			m.colorTransition = new Gradient();
			m.soundToPlay = Sound("Level cleared sound");
			return m;
		}
	}

	// Builds uGUI objects as parts of a prefab (no messages until instantiated).
	public static class Ui
	{
		/// <summary>
		/// Every uGUI piece goes through Rect. Adding a RectTransform replaces the object's plain
		/// Transform. With parent left null, the object is made as its own root.
		/// </summary>
		public static GameObject Rect(string name, Transform parent = null)
		{
			GameObject go = EngineHost.NewPrefab(name, parent);
			go.AddComponent<RectTransform>();
			return go;
		}

		public static GameObject Canvas(string name, Transform parent = null)
		{
			GameObject go = Rect(name, parent);
			// A Canvas is added on top of Rect, so each canvas also has a RectTransform.
			go.AddComponent<Canvas>();
			return go;
		}

		/// <summary>
		/// The parameter order is parent, then name, then text, unlike Rect, which takes name
		/// before parent.
		/// </summary>
		public static Text Text(Transform parent, string name, string text)
		{
			Text t = Rect(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(Transform parent, string name)
		{
			return Rect(name, parent).AddComponent<Image>();
		}

		public static Slider Slider(Transform parent, string name)
		{
			return Rect(name, parent).AddComponent<Slider>();
		}

		// A button labelled by a child Text, its onClick calling target.method (with a fixed argument) as set in the inspector.
		public static Button Button(Transform parent, string label, Object target, string method, object argument = null)
		{
			// The label serves as both the object's name and the text of its child.
			GameObject go = Rect(label, parent);
			go.AddComponent<Image>();
			Button b = go.AddComponent<Button>();
			Text(go.transform, "Text", label);
			// With a null target the button is still built and returned, just with no click
			// listener. The optional argument is passed on to AddPersistentListener as given.
			if (target != null) b.onClick.AddPersistentListener(target, method, argument);
			return b;
		}

		public static Toggle Toggle(Transform parent, string label)
		{
			// The toggle gets only a child label. No Image is added to this object.
			GameObject go = Rect(label, parent);
			Toggle t = go.AddComponent<Toggle>();
			Text(go.transform, "Label", label);
			return t;
		}
	}
}
