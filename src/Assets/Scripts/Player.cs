/*
 * Controls the single player character: it finds or swaps the active instance, reads input every
 * frame in battle scenes, and drives targeting, skills, blocking, potions, movement and
 * interaction. Static room events and the GUI draw delegate are subscribed in Awake and
 * unsubscribed on destroy or on swapping instances. Saved character data goes into a static field
 * through ChangeInstance and is applied in Start, which Unity runs after Awake, so data stored
 * right after Instantiate is still seen. Experience is stored in loot, and levels are derived from
 * it, with each level raising maximum health.
 */
using UnityEngine;
using NsPlayer;
using System.Xml.Serialization;
using NsGUI;
using NsMap;
using NsGear;
using NsSkill;
using NsInput;
using System.Linq;

public class Player : Entity
{
    //health
    public int healthPerLevel = 50;

    /// <summary>
    /// Fraction of health given to the HealthResource as its restorable share when it is built in
    /// Awake.
    /// </summary>
    public float restorableHealthPercentage = 0.3f;
    /// <summary>
    /// Fraction of maximum health healed in OnRoomClear; 0.25 with a max of 400 heals 100.
    /// </summary>
    public float healthRestoreOnRoomClear = 0.25f;

    public PlayerGUI playerGUInew;

    /// <summary>
    /// Starts as an empty lambda, so handlers can be added with += without creating the delegate
    /// first.
    /// </summary>
    public static Delegates.InteractEvent interactEvent = (a) => { };

    public int playerLevel
    {
        get;
        protected set;
    }

    [System.Serializable]
    public struct TargetingThings
    {
        public GameObject targetingPrefab;
        [HideInInspector]
        public GameObject targetingObj;
        [HideInInspector]
        public Entity selectedTarget;

        public SoundPrefab targetChangeSound;
        public GameObject targetChangeEffect;
    }
    public TargetingThings targeting;


    protected bool nearInteractable;
    protected InteractableObject nearestInteractable;

    public CharacterMenu characterMenu;
    public CharacterMenuNew characterMenuNew;

    //abilities and item passives
    public float abilityUseDelay = 0;

    public ItemSetPrefab defaultStartGear;
    private static PlayerCharacterData playerDataForInitialization;

    public Camera playerCamera;

    private static Player Instance;
    public static Player inst
    {
        get
        {
            // Awake calls this through inst, so when the cached field is empty the lookup returns
            // whichever active Player already exists in the scene.
            if (!Instance) Instance = GameObject.FindObjectOfType<Player>();
            if (!Instance) GameC.inst.ResetPlayer();
            return Instance;
        }
    }

    public static void ChangeInstance(Player playerPrefab, PlayerCharacterData dat = null)
    {
        if (Instance)
        {
            Room.RoomEnter -= Instance.OnRoomEnter;
            Room.RoomClear -= Instance.OnRoomClear;
            // Destroy only takes effect at the end of the frame, so the old player is also
            // deactivated; otherwise FindObjectOfType during the new instance's Awake could still
            // return it.
            Destroy(Instance.gameObject);
            Instance.gameObject.SetActive(false);
            Instance = null;
        }
        Instance = GameObject.Instantiate(playerPrefab);
        Instance.ResetExperience();
        // A null argument leaves earlier stored data in place, so a later Start may still apply
        // it.
        if (dat != null) playerDataForInitialization = dat;
    }

    protected override void Awake()
    {
        // A second Player, such as one placed in a loaded scene, destroys itself here before
        // subscribing to any events.
        if (inst != this)
        {
            Destroy(go);
            return;
        }

        base.Awake();
        health = new HealthResource(maxHealth, restorableHealthPercentage);
        playerLevel = 1;

        // The player and its targeting marker persist across scene loads, which is why event
        // handlers must be removed by hand.
        DontDestroyOnLoad(go);

        InitTargeting();

        characterMenu = go.AddComponentIfMissing<CharacterMenu>();
        characterMenuNew = CharacterMenuNew.inst;

        GUIControl.DrawDelegate += DrawInteractText;
        Room.RoomEnter += OnRoomEnter;
        Room.RoomClear += OnRoomClear;

        playerCamera = GetComponentInChildren<Camera>();
        if (playerCamera) playerCamera.enabled = false;
    }

    void InitTargeting()
    {
        if (!targeting.targetingObj)
        {
            targeting.targetingObj = Instantiate(targeting.targetingPrefab);
            DontDestroyOnLoad(targeting.targetingObj);
            // The marker stays in the scene, and only its particle emission is switched on or off.
            ShowTargeting(false);
        }
    }

    protected override void Start()
    {
        base.Start();

        RefreshGUI();
        RefreshInventory();

        // Saved data counts only if it lists at least one equipped item; otherwise the default
        // gear set is used, and failing that a message is logged unless this is a ShaperPlayer.
        if (playerDataForInitialization != null && playerDataForInitialization.equippedItemIds.Length > 0)
        {
            SetupPlayerByData(playerDataForInitialization);
        }
        else if (defaultStartGear)
        {
            gearPrefabs = defaultStartGear.items.Select(i => i as Gear).ToArray();
            InitializeGear();
        }
        else if (!(this is ShaperPlayer)) Debug.Log("Player had no start gear!");

        if (GetComponentInChildren<Light>()) GetComponentInChildren<Light>().gameObject.AddComponentIfMissing<LightControl>();
    }

    public override void RefreshGUI()
    {
        if (playerGUInew == null)
        {
            playerGUInew = GameC.inst.GetComponentInChildren<PlayerGUI>();
        }
        // Falls back to the PlayerGUI under GameC when none is assigned in the inspector.
        playerGUInew.Initialize(this);
    }
    public void RefreshInventory()
    {
        characterMenuNew.Setup(this);
    }

    protected override void Actions()
    {
        // Outside battle scenes, no input, targeting, skills or movement are processed.
        if (GameC.isBattleScene)
        {
            base.Actions();
            if (GameC.inst.testingMode)
            {
                if (Input.GetKeyDown(KeyCode.F7)) GameC.inst.NextLevel(false);
                if (Input.GetKeyDown(KeyCode.F8)) DoDamage(this, 999, enAttackType.reaction, null);
                if (Input.GetKeyDown(KeyCode.F9)) if (!gearManager.equippedShrine || gearManager.equippedShrine.ID != 9) gearManager.EquipGear(Instantiate(DefaultStuff.inst.prefabs.playerOpShrinebuff.gameObject).GetComponent<Gear>());
                if (Input.GetKeyDown(KeyCode.F10))
                {
                    loot.AddLoot(new Loot(15, 15, 0, 0));
                    FloatingText.NonDamageText("Greed is good", pos + Random.onUnitSphere, 24);
                }
            }

            if (Input.GetKeyDown(KeyCode.F11)) GameC.inst.ToggleTestingMode();

            if (Input.GetKeyDown(KeyCode.Tab)) ChangeTarget(); // NOT EINPUT
            if (EInput.GetButtonDown(enButton.cancel)) ClearTarget();

            CheckInteracting();

            if (EInput.GetButtonDown(NsInput.enButton.inventory))
            {
                if (!GameC.inCombat || idling) GUIControl.inst.ToggleCharacterMenu();
                else FloatingText.NonDamageText("Gotta finish the battle before changing gear...", pos, 32);
            }

            // While any of these menus is open, the player only keeps an idle or run animation,
            // and targeting, skills and movement are skipped for the frame.
            if (VendorGUI.inst.toggledOn || ShrineGUIn.inst.toggledOn || MiniMenu.inst.toggledOn || SmallMenu.inst.toggledOn || CharacterMenuNew.inst.toggledOn)
            {
                var anim = idling ? enAnimID.idle : enAnimID.run;
                if (!skillManager.CastingSkill()) Animate(anim, 0.2f);
                return;
            }

            TargetMarker();
            AbilitiesAndItems();
            Movement();
        }
    }

    /// <summary>
    /// Out of combat, a fixed extra regeneration of 10 health and 5 mana is applied on top of the
    /// normal rate.
    /// </summary>
    protected override void RegenerateHealth(float rate)
    {
        base.RegenerateHealth(rate);
        if (!GameC.inCombat)
        {
            base.RegenerateHealth(10);
            RegenerateMana(5);
        }
    }

    void TargetMarker()
    {
        if (targeting.selectedTarget)
        {
            // A dead selected target is dropped, so on the next frame the marker falls back to the
            // automatic target of skill slot 0.
            if (!targeting.selectedTarget.alive)
            {
                ClearTarget();
                ShowTargeting(false);
            }
            else
            {
                targeting.targetingObj.transform.position = targeting.selectedTarget.transform.position;
                ShowTargeting(true);
            }
        }
        else if (Skills(0) != null)
        {
            // Sets the inherited target field every frame, even when the marker is hidden because
            // the game uses mouse control or the player is defeated.
            target = GetBestTarget(Skills(0));
            if (target && GameC.inst.playerControlType == PlayerControlType.keyboard && !GameC.inst.defeated)
            {
                targeting.targetingObj.transform.position = target.transform.position;
                ShowTargeting(true);
            }
            else
            {
                ShowTargeting(false);
            }
        }
    }

    void AbilitiesAndItems()
    {
        // While the delay runs, everything below is skipped for the frame, including blocking and
        // potion use.
        if (abilityUseDelay > 0)
        {
            abilityUseDelay -= Time.deltaTime;
            return;
        }

        bool buttonPressed = false;

        if (!skillManager.CastingSkill())
        {
            var index = PlayerKeyboard.SkillIndex();

            if (index != -1)
            {
                if (index < skillManager.skillList.Count && skillManager.skillList[index])
                {
                    switch (GameC.inst.playerControlType)
                    {
                        case PlayerControlType.keyboard:
                            var entity = GetBestTarget(Skills(index));
                            if (entity)
                            {
                                buttonPressed |= skillManager.UseSkill(index, entity);
                            }
                            else
                            {
                                // With no target in reach, the skill is aimed at a point 3 units
                                // ahead along the last move direction.
                                buttonPressed |= skillManager.UseSkill(index, pos + moveDirection.normalized * 3);
                            }
                            break;
                        case PlayerControlType.mouse:
                            buttonPressed |= skillManager.UseSkill(index, PlayerMouseControl.MousePosition());
                            break;
                    }
                }
            }


            if (EInput.GetButtonDown(enButton.weaponSwitch))
            {
                gearManager.SwitchWeapon();
                buttonPressed = true;
            }
        }



        if (gearManager.equippedWeapon)
        {
            // Holding LeftShift blocks only when no skill is being cast and the player is not
            // stunned; otherwise any block is ended every frame.
            if (Input.GetKey(KeyCode.LeftShift) && !skillManager.CastingSkill() && !buffManager.stunned) gearManager.equippedWeapon.StartBlock();
            else gearManager.equippedWeapon.EndBlock();
        }

        if (EInput.GetButtonDown(enButton.healthPotion))
        {
            buttonPressed = true;
            // A potion is used only below full health, but the button press still counts, so its
            // sound plays either way.
            if (health.AmountPercentage < 1f) gearManager.UseConsumable();
            else FloatingText.NonDamageText("Already at full health", pos, 20);
        }
        if (buttonPressed) SoundManager.PlaySound(DefaultStuff.inst.sounds.buttonPress);
    }


    public bool idling
    {
        // True only after more than 4 seconds without taking damage and more than 3 seconds
        // without using a skill; this chooses the idle animation over the run animation and lets
        // the inventory open during combat.
        get { return timeSinceLastDamageTaken > 4f && timeSinceLastSkillUse > 3f; }
    }

    void Movement()
    {
        if (skillManager.CanMove())
        {
            Vector3 v = GetMoveDir();
            if (v != Vector3.zero)
            {
                moveDirection = v.normalized;
                var speed = moveSpeed;
                // LeftControl doubles speed, but only outside combat.
                if (!GameC.inCombat && Input.GetKey(KeyCode.LeftControl)) speed *= 2f;
                var useAnim = !skillManager.CastingSkill();

                MovementFuncs.Move(this, v, speed, !skillManager.CastingSkill(), 0.3f, useAnim);
            }
            else if (!skillManager.CastingSkill())
            {
                var anim = idling ? enAnimID.idle : enAnimID.run;
                Animate(anim, 0.2f);
            }
        }
    }

    public Vector3 GetMoveDir()
    {
        Vector3 v = Vector3.zero;
        switch (GameC.inst.playerControlType)
        {
            case PlayerControlType.keyboard:
                v = PlayerKeyboard.MoveVector(this);
                break;
            case PlayerControlType.mouse:
                v = PlayerMouseControl.MoveVector(this);
                break;
        }
        return v;
    }

    protected Skill Skills(int index)
    {
        if (skillManager.skillList[index] != null) return skillManager.skillList[index];
        return null;
    }

    public virtual bool ItemIsUseful(Item i)
    {
        Gear g = i as Gear;

        // True for a null item, an item whose ID is not already held, or enchanted gear, so
        // duplicate unenchanted gear counts as not useful.
        return !i || !gearManager.HaveItemIDAlready(i.itemID) || (g && g.isEnchanted);
    }

    public override void TakeDamage(Hit hit)
    {
        base.TakeDamage(hit);
        // A melee or ranged hit closes the character menu, so gear cannot be changed mid-fight.
        if (hit.attackType == enAttackType.melee || hit.attackType == enAttackType.ranged)
        {
            if (CharacterMenuNew.inst.toggledOn)
            {
                CharacterMenuNew.inst.toggledOn = false;
                FloatingText.NonDamageText("Better finish this battle first...", pos, 32);
            }
        }
    }

    protected override void Die()
    {
        base.Die();
        GameC.inst.StartDefeatRoutine();
        ShowTargeting(false);
        FloatingText.NonDamageText("Nooooo!!!!!", transform.position, 26);
        // Saves the player's state at the moment of death.
        PlayerDataSaving.inst.WritePlayer(this);
    }

    /// <summary>
    /// Removing the handlers stops the static events from calling a destroyed player; removing one
    /// that was never added has no effect.
    /// </summary>
    void OnDestroy()
    {
        GUIControl.DrawDelegate -= DrawInteractText;
        Room.RoomEnter -= OnRoomEnter;
        Room.RoomClear -= OnRoomClear;
    }

    /// <summary>
    /// Lower is better: distance weighs 20 per unit and the angle off the move direction 1 per
    /// degree. An enemy 2 units straight ahead scores 40 + 0 = 40, and one 1 unit behind scores 20
    /// + 180 = 200, so the enemy ahead wins.
    /// </summary>
    float TargetingValue(Entity s, Entity e)
    {
        return RangeUtils.GetDist(s.pos, e.pos, true) * 20
            + Vector3.Angle(s.moveDirection, e.pos - s.pos);
    }

    protected Entity GetBestTarget(Skill skillToCheck)
    {
        // A manually selected target is kept while it is within 1.5 times the skill range plus 1;
        // with range 4 that is up to 7 units.
        if (targeting.selectedTarget && RangeUtils.GetDist(targeting.selectedTarget.pos, pos) < skillToCheck.range * 1.5f + 1.0f)
        {
            return targeting.selectedTarget;
        }

        // Automatic candidates must be within the skill range plus 1.5 (5.5 for range 4) and are
        // ranked by TargetingValue.
        float range = skillToCheck.range + 1.5f;
        Entity[] entities = GameObject.FindGameObjectsWithTag(hostileTag).Select(o => o.GetComponent<Entity>()).Where(e => e && RangeUtils.GetDist(pos, e.pos) < range).ToArray();

        if (entities.Count() != 0)
        {
            Entity best = entities.OrderBy(h => TargetingValue(this, h)).First();
            return best;
        }
        return null;
    }


    protected void ShowTargeting(bool psActive)
    {
        if (targeting.targetingObj)
        {
            foreach (ParticleSystem ps in targeting.targetingObj.GetComponentsInChildren<ParticleSystem>())
            {
                ps.enableEmission = psActive;
            }
        }
    }

    protected void ChangeTarget()
    {
        if (!GameC.activeRoom) return;

        // Deferred query: ToArray and Count below each re-evaluate it against the current enemy
        // list.
        var enms = GameC.activeRoom.roomEnemies.Where(e => e.alive && Vector3.Distance(e.pos, pos) < 40);

        if (targeting.selectedTarget)
        {
            // If the current target is not in the list, IndexOf gives -1, so the increment selects
            // the first enemy. With no enemies in range, the index wraps to 0 and
            // ElementAtOrDefault returns null, which clears the selection.
            int i = System.Array.IndexOf(enms.ToArray(), targeting.selectedTarget);
            i++;
            if (i >= enms.Count()) i = 0;
            targeting.selectedTarget = enms.ElementAtOrDefault(i);
        }
        else
        {
            if (Skills(0) != null) targeting.selectedTarget = GetBestTarget(Skills(0));
            // If no enemy is in skill range, the first enemy within 40 units is chosen instead.
            if (!targeting.selectedTarget && enms.Count() > 0) targeting.selectedTarget = enms.First();
        }

        if (targeting.selectedTarget)
        {
            SoundManager.PlayASound(this.targeting.targetChangeSound, pos);
            Effect.Create(targeting.targetChangeEffect, targeting.selectedTarget.pos, 0, true);
        }
    }
    protected void ClearTarget()
    {
        targeting.selectedTarget = null;
    }



    protected void CheckInteracting()
    {
        InteractableObject nearestInta = GetNearestInteractable();

        // Reset every frame, so the interact text disappears as soon as nothing is within 3 units.
        nearInteractable = false;
        if (nearestInta != null && RangeUtils.WithinRange(this, nearestInta.go.Pos(), 3))
        {
            nearestInteractable = nearestInta;
            nearInteractable = true;

            TryInteracting(nearestInta);
        }
    }

    protected virtual void TryInteracting(InteractableObject nearestInta)
    {
        if (Input.GetButtonDown("Interact"))
        {
            nearestInta.Interact(this);
            SoundManager.PlayASound(DefaultStuff.inst.sounds.interact, pos);
            if (interactEvent != null) interactEvent(nearestInta);
        }
    }

    protected NsMap.InteractableObject GetNearestInteractable()
    {
        InteractableObject nearestInt = null;
        // Starting at 9999 means that interactables at that distance or farther are never chosen.
        float lastDist = 9999;
        InteractableObject[] allinta = GameObject.FindObjectsOfType<InteractableObject>();

        foreach (InteractableObject inta in allinta.Where(i => i && i.CanBeInteractedWith))
        {
            if (RangeUtils.GetDist(this.transform.position, inta.transform.position) < lastDist)
            {
                nearestInt = inta;
                lastDist = RangeUtils.GetDist(this.transform.position, inta.pos);
            }
        }

        return nearestInt;
    }

    public void DrawInteractText()
    {
        // Any exception is discarded here, so it cannot stop the other handlers on GUIControl's
        // shared draw delegate.
        try
        {
            if (!GameC.paused && nearInteractable && alive && nearestInteractable != null && nearestInteractable.go != null)
            {
                var text = nearestInteractable.interactText;
                EGUI.DrawTextAtPoint(nearestInteractable.pos + Vector3.up * 3, text, 24, new Color(0.2f, 0.5f, 0.8f, 0.7f));
            }
        }
        catch { }
    }

    ///EXP
    public void ResetExperience() { loot.experience = 0; playerLevel = 1; }

    public float experiencePercentage { get { return loot.experience / experienceRequiredForLevelUp; } }
    /// <summary>
    /// Level 1 needs 10 experience, level 2 needs 15, level 3 needs 20.
    /// </summary>
    public float experienceRequiredForLevelUp { get { return 5 + playerLevel * 5; } }

    /// <summary>
    /// Recurses until the leftover experience is below the next requirement. For example, 30
    /// experience at level 1 becomes 20 at level 2, then 5 at level 3, and stops there.
    /// </summary>
    public void CheckLevelUp()
    {
        if (loot.experience >= experienceRequiredForLevelUp)
        {
            loot.experience -= experienceRequiredForLevelUp;
            ++playerLevel;
            FloatingText.NonDamageText("!!! LEVEL UP !!!", pos, 50, 1f, true, false);
            LevelUp();
            CheckLevelUp();
        }
    }
    void LevelUp()
    {
        // Maximum health is recomputed from the base maxHealth for the new level rather than added
        // to the old value; a base of 200 at level 3 with 50 per level gives 300.
        health.SetMax(maxHealth + (playerLevel - 1) * healthPerLevel);
        ChangeHealth(healthPerLevel);
        health.AddRestorableAmount(healthPerLevel);
    }

    void SetLevel(int level)
    {
        // Levels below 1 are clamped to 1. LevelUp runs once to set maximum health for the stored
        // level, and the two 999 additions then fill health and its restorable part.
        playerLevel = Mathf.Max(1, level);
        LevelUp();
        health.AddRestorableAmount(999);
        health.Add(999);
    }

    public PlayerCharacterData GetCurrentPlayerData()
    {
        return new PlayerCharacterData(this);
    }

    private void SetupPlayerByData(PlayerCharacterData dat)
    {
        // The level is set before the saved loot is loaded, and CheckLevelUp then converts any
        // surplus experience in that loot into further levels.
        SetLevel(dat.level);
        loot = dat.loots;
        CheckLevelUp();

        IDManager idMan = IDManager.inst;

        foreach (var ids in dat.equippedItemIds)
        {
            try
            {
                var newItem = Instantiate(idMan.GetItemById(ids.gearID)) as Gear;
                // Enchant ID 0 is treated as an empty slot and filtered out. A failure on one
                // equipped item is logged, and the loop moves on to the next item.
                newItem.enchantPrefabs = ids.enchantIDs.Where(id => id != 0).Select(id => idMan.GetEnchantByID(id)).ToArray();
                gearManager.EquipGear(newItem);
            }
            catch { Debug.Log("Error finding equipped gear item by id"); }
        }

        foreach (var ids in dat.inventoryItemIds)
        {
            // Unknown inventory IDs are logged and skipped, so the rest of the inventory still
            // loads.
            if (!idMan.GetItemById(ids.gearID)) { Debug.Log("ID not found: "+ids.gearID); continue; }

            var newItem = Instantiate(idMan.GetItemById(ids.gearID));
            gearManager.AddToInventory(newItem);
            var newGear = newItem as Gear;
            if (newGear) newGear.enchantPrefabs = ids.enchantIDs.Where(id => id != 0).Select(id => idMan.GetEnchantByID(id)).Where(e => e).ToArray();
                
        }

        if (dat.healthPotionAmount > 0)
        {
            var q = gearManager.inventoryItems.Select(i => i as ConsumableItem).Where(c => c && c.isHealthPotion);
            // Only the first health potion in the inventory receives the saved stack count.
            if (q.Count() > 0) q.First().stacks = dat.healthPotionAmount;
        }

        foreach (var id in dat.buffs)
        {
            try
            {
                var b = idMan.GetBuffById(id);
                b.buffId = id;
                // Restored buffs are marked as shrine buffs, keeping the ID they were saved under.
                b.isShrineBuff = true;
                buffManager.AddBuff(b);
                Debug.Log("Successfully added shrinebuff!");
            }
            catch { Debug.Log("Error finding buff by id"); }
        }
    }

    public void OnRoomEnter(Room room)
    {
        // Each room entry applies a 0.3 second stun.
        buffManager.AddBuff(new StunDebuff(null, 0.3f, false));
    }

    public void OnRoomClear(Room room)
    {
        // Unity's overloaded bool check skips healing if this player has already been destroyed
        // but the handler still runs.
        if (this)
        {
            TakeHealing(health.max * healthRestoreOnRoomClear, true, true);
        }
    }

}
