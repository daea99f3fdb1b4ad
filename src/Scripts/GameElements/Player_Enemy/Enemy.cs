/*
 * Hostile Entity with aggro, AI, gear enchanting, chapter-scaled health and scoring. Awake fills
 * unset defaults, places the enemy in a room, applies a difficulty buff, then sets up gear,
 * skills, health bar and combat role. Each frame, Actions regrows the aggro range, picks the
 * player as target and hands control to AIManager. On death it drops loot, adds score and karma,
 * and schedules its removal for the next room entry.
 */
using UnityEngine;
using System.Linq;
using NsGear;

public class Enemy : Entity
{
	public EnemyVars enemyVars;
	Delegates.RoomEvent removeOnRoomEnter;
	
	/// <summary>
	/// Flat direction to the target with height removed, not normalized; zero when there is no
	/// target.
	/// </summary>
	public Vector3 vectorToTarget
	{get{
		if (target) {
			Vector3 v = target.pos - pos;
			v.y = 0;
			return v;
		}
		return Vector3.zero;
	}}
	
	/// <summary>
	/// Awake separately replaces zero broadcastAggroRange, aggroRange and loseAggroDelay with 8, 6
	/// and 8.
	/// </summary>
	public Enemy()
	{
		enemyVars.hasHpBar = true;
		enemyVars.aggroRange = 6;
		enemyVars.loseAggroDelay = 6;
		enemyVars.isSummoned = false;
		enemyVars.castMoveSpeedMultiplier = 0.4f;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		enemyVars.hasHpBar = true;
		enemyVars.aiManager = go.AddComponentIfMissing<AIManager>();
		enemyVars.aggro = false;
		
		if (enemyVars.broadcastAggroRange == 0) enemyVars.broadcastAggroRange = 8;
		if (enemyVars.aggroRange == 0) enemyVars.aggroRange = 6;
		if (enemyVars.loseAggroDelay == 0) enemyVars.loseAggroDelay = 8;
		
		if (!enemyVars.room) enemyVars.room = Room.RoomContainingPoint(pos);
		
		buffManager.AddBuff(DifficultySetting.GetEnemyBuffForDifficulty(), true);
		manaRegenRate = 3;
		
		InitializeGear();
		InitSkills();
		RefreshGUI();
		InitRole();
		
		if (ID == 0) Debug.Log (entityName + " ID was 0! omg fix plox");
		
		// Picks a random non-empty entry from possibleNames; if there is none, the existing name
		// stays.
		var randomNames = enemyVars.possibleNames.Where(n => n != string.Empty).OrderBy(n => Random.value);
		if (randomNames.Count() > 0) entityName = randomNames.First();
	}
	
	public void InitSkills()
	{
		foreach(var sk in GetComponents<NsSkill.Skill>().Where(s => s.enabled))
		{
			skillManager.AddSkill(sk);
		}
		
		foreach(var sk in GetComponentsInChildren<NsSkill.RandomSkill>())
		{
			sk.Init(this);
		}

		foreach(var sk in GetComponentsInChildren<NsSkill.BossPhase>())
		{
			sk.owner = this;
		}
	}
	
	public override void InitializeGear()
	{
		base.InitializeGear();
		
		if (!enemyVars.availableEnchants){
			var set = GameC.inst.currentLevelSet;
			if (set.enchantsAvailable){
				enemyVars.availableEnchants = set.enchantsAvailable;
			}
			else {
				enemyVars.availableEnchants = DefaultStuff.inst.defaultEnchantSet;
			}
		}
		
		// Random.value lies in [0,1], so chanceOfEnchant 0.3 lets about 30% of enemies continue
		// and 1 lets all of them.
		if (Random.value > enemyVars.chanceOfEnchant || !enemyVars.availableEnchants) return;
		
		if (gearManager.equippedGear.Count() > 0){
			var slots = ((enGearSlot[])System.Enum.GetValues(typeof(enGearSlot))).OrderBy(s => Random.value).ToArray();
			
			// Slots are tried in random order, and only the first equipped piece that receives any
			// enchants is changed.
			foreach(var s in slots){
				if (gearManager.EquippedGearBySlot(s)){
					Gear g = gearManager.EquippedGearBySlot(s);
					// Example: a boss at chapterIndex 2 gets chapter 1+4+3=8 and maxEnchants
					// 1+0+2=3, while a non-boss at chapterIndex 0 gets chapter 1, which is raised
					// to the floor of 3.
					int chapter = 1 + (2 * GameC.inst.chapterIndex) + (enemyVars.isBoss? 3 : 0); 
					int maxEnchants = 1 + (GameC.inst.chapterIndex / 3) + (enemyVars.isBoss? 2 : 0);
					chapter = Mathf.Max(chapter, 3);
					
					Enchant[] availableEnchants = enemyVars.availableEnchants.GetEnchantsForSlot(chapter, g, maxEnchants);
					if (availableEnchants.Length > 0){
						g.enchantPrefabs = availableEnchants;
						break;
					}
				}
			}
	
		}
		else {
			// Without equipped gear, one random inventory Gear is enchanted instead, with a fixed
			// 2 in place of maxEnchants and no floor of 3 on chapter.
			var gear = gearManager.inventoryItems.Select(i => i as Gear).Where(g => g).OrderBy(g => Random.value).ToArray();

			if (gear.Length > 0){
				foreach(var g in gear)
				{
					int chapter = 1 + (2 * GameC.inst.chapterIndex) + (enemyVars.isBoss? 3 : 0); 
					Enchant[] availableEnchants = enemyVars.availableEnchants.GetEnchantsForSlot(chapter, g, 2);
					if (availableEnchants.Length > 0){
						g.enchantPrefabs = availableEnchants;
						break;
					}
				}
	
			}
		}
	}
	
	public override void RefreshGUI()
	{
		if (enemyVars.isBoss) go.AddComponentIfMissing<BossHealthBar>();
		
		else if (!enemyVars.healthBar)
		{
			enemyVars.healthBar = EInstantiation.Instantiate(
				DefaultStuff.inst.healthBarPrefab,
				"HealthBars", false) as HealthBarNewUI;
			enemyVars.healthBar.Init(this);
		}
	}
	
	protected override void SetupHealth()
	{
		if (GameC.inst.gameState != null)
		{
			float healthMultiplier;
			
			switch(GameC.inst.chapterIndex)
			{
				case 1:  healthMultiplier = 1.2f; break;
				case 2:  healthMultiplier = 1.4f; break;
				case 3:  healthMultiplier = 1.5f; break;
				case 4:  healthMultiplier = 2; 	 break;
				default: healthMultiplier = 1.5f; break;
			}
			// Rounds up to a multiple of 5: 20 health at chapterIndex 2 gives 20*1.4/5=5.6, which
			// rounds up to 6, so 30. Chapter 0 and chapters above 4 use 1.5.
			maxHealth = Mathf.CeilToInt(maxHealth * healthMultiplier / 5) * 5;
		}
	
		base.SetupHealth();
	}
	
	void InitRole()
	{
		// Melee scores +1 (+0.5 with a shield) and ranged scores -1 (-0.5 more with a heal); melee
		// wins when both exist, and 0 means neither.
		float role = 0;
		
		if (skillManager.skillList.Where(s => (s is NsSkill.MeleeAttack)).Count() > 0) {
			role += 1;
			if (gearManager.equippedShield) role += 0.5f;
		}
		else if(skillManager.skillList.Where(s => (s is NsSkill.RangedAttack)).Count() > 0) {
			role -= 1;
			if (skillManager.skillList.Where(s => (s is NsSkill.Heal)).Count() > 0) role -= 0.5f;
		}
		
		enemyVars.frontLinePreference = role;
	}
	
	public void ChangePositionByRole(Entity player)
	{
		if (enemyVars.room.roomType != enRoomType.basicEnemyRoom || enemyVars.isBoss) return;
		
		Vector3 dirToPlayer = Vector3.Normalize(player.pos - pos);
		dirToPlayer.y = 0;
		// Moves the enemy toward the player for positive preference or away for negative, then
		// makes that spot its home position.
		pos += dirToPlayer * enemyVars.frontLinePreference * 1;
		transform.rotation = Quaternion.LookRotation(dirToPlayer);
		
		startPosition = pos;
	}
	
	protected override void Actions()
	{
		base.Actions();
		
		// Grows by a third of aggroRange per second, so it regains its full range in about three
		// seconds.
		if (enemyVars.currentAggroRange < enemyVars.aggroRange) enemyVars.currentAggroRange += enemyVars.aggroRange/3 * Time.deltaTime;
		
		SetTarget();
		enemyVars.aiManager.DoWhatsBest();
	}
	
	void SetTarget()
	{
		if (tag == "Enemy" && !target){
			target = GameObject.FindObjectOfType<Player>();
			if (!target.alive) target = null;
		}
	}
	
	public void SetMoveDirection(Vector3 dir)
	{
		moveDirection = dir.normalized;
	}
	
	public override void TakeDamage(Hit hit)
	{
		base.TakeDamage(hit);
		AggroTools.GetAggro(this, target);
	}
	
	protected override void Die()
	{
		base.Die();
		gearManager.DropRandomItem();
		
		// The handler is kept so OnDestroy can unsubscribe it; the body is removed the next time
		// any room is entered.
		Room.RoomEnter += removeOnRoomEnter = room => RemoveFromGame(room);
		
		if (enemyVars.room) enemyVars.room.CanLeaveCheck();
		if (enemyVars.phraseOnDeath != string.Empty) FloatingText.NonDamageText(enemyVars.phraseOnDeath, transform.position, 20, 3);
		
		if (!enemyVars.isSummoned)
		{
			// Example: a boss at chapterIndex 2 scores (2+6)*3=24, which becomes 30 on Normal and
			// 48 on Hard. Summoned enemies add no score or karma.
			int score = 2 + GameC.inst.chapterIndex * 3;
			if (enemyVars.isBoss) score *= 3;
			
			switch (SettingManager.inst.settings.difficulty)
			{
				case enDifficulty.Easy: break;
				case enDifficulty.Normal: score = (int)(score * 1.25f); break;
				case enDifficulty.Hard: score *= 2; break;
				case enDifficulty.Insane: score *= 3; break;
			}
			
			GameC.inst.score += score;
			GameC.inst.karma += enemyVars.karmaChange;
		}
		GameC.inst.EnemyDefeated(this);
	}
	
	void OnDestroy()
	{
		Room.RoomEnter -= removeOnRoomEnter;
	}
	
	public static Enemy Spawn(Enemy en, Vector3 position, Quaternion rotation, Room room = null)
	{
		if (!en) return null;
		
		Enemy newEnemy = Instantiate(en, position, rotation);
		
		EnemyAdded(newEnemy, room);
		return newEnemy;
	}
	
	public static void EnemyAdded(Enemy en, Room room = null)
	{
		// When no room is given, it is looked up from the position; if none is found, the enemy
		// keeps its parent and no room is notified.
		if (!room) room = Room.RoomContainingPoint(en.pos);
		
		if(room){
			en.enemyVars.room = room;
			en.transform.parent = room.enemyParent;
			
			room.CheckEnemyStuff();
		}
	}
	
	[System.Serializable]
	public struct EnemyVars
	{
		public float castMoveSpeedMultiplier;
		
		public bool isBoss;
		public Room room;
		
		public enEnemyRole primaryRole;
		public string phraseOnDeath;
		public EnchantSet availableEnchants;
		public float chanceOfEnchant;
		
		[HideInInspector] public bool aggro;
		[HideInInspector] public float aggroRange;
		[HideInInspector] public float currentAggroRange;
		public float broadcastAggroRange;
		[HideInInspector] public float aggroTime;
		[HideInInspector] public float loseAggroDelay;
		
		[HideInInspector] public AIManager aiManager;
		
		[HideInInspector] public bool hasHpBar;
		[HideInInspector] public HealthBarNewUI healthBar;
		
		[HideInInspector] public bool getsComboSkill;
		
		[HideInInspector] public float frontLinePreference;
		[HideInInspector] public bool isSummoned;
		
		public string[] possibleNames;
		
		public int karmaChange;
	}
}
