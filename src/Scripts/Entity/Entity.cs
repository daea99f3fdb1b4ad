/*
 * Shared base for game characters, built on DamageableObject. Awake sets up the animation helper,
 * tags, mana and the skill, gear and buff managers, and Start moves the object near the floor and
 * adds a shadow. Each unpaused Update runs a death check first. A living entity then either plays
 * a stun animation, or regenerates mana and health through buff multipliers and calls the
 * subclass's Actions hook. Physics is damped and the entity is pulled back into the active room
 * afterwards. Damage goes out through DoDamage, which scales it by the dealer's buffs, and comes
 * in through the target's TakeDamage, where the taker's buffs reduce it before health drops.
 */
using UnityEngine;
using System.Linq;
using NsSkill;
using NsGear;

public abstract class Entity : DamageableObject, IHasID
{
    public string entityName;
    public int entityID = 0;
    [HideInInspector]
    public Entity target = null;
    public float manaRegenRate;
    public float maxMana = 5;
    public float moveSpeed;
    public Loot loot;

    [HideInInspector]
    public SkillManager skillManager = null;
    [HideInInspector]
    public GearManager gearManager = null;
    [HideInInspector]
    public BuffManager buffManager;

    [HideInInspector]
    public string hostileTag = null;
    [HideInInspector]
    public Vector3 startPosition;
    [HideInInspector]
    public AnimationHelper animHelp = null;
    public Gear[] gearPrefabs = null;
    public GearToRandomize[] randomGearPrefabs = null;
    public Item[] startItems = null;
    public BuffModifiers defaultBuffs;
    public float lastSkillUseTime = 0;


    /// <summary>
    /// Reads and writes entityID directly, so the inspector value and the interface share one
    /// field.
    /// </summary>
    public int ID { get { return entityID; } set { entityID = value; } }
    public Resource mana { get; protected set; }
    [HideInInspector]
    public string originalTag { get; protected set; }
    public Vector3 moveDirection { get; protected set; }

    /// <summary>
    /// Unity applies values saved on a prefab or scene after construction, so these only act as
    /// defaults; this one also replaces the field initializer of 5.
    /// </summary>
    public Entity()
    {
        maxHealth = 60f;
        maxMana = 10f;
        moveSpeed = 4f;
    }

    //Delegates
    public Delegates.GenericEvent SkillsChangedEvent = () => { };

    /// <summary>
    /// Start as empty lambdas so they can be invoked without null checks.
    /// </summary>
    public Delegates.HitEvent OnDamageDone = (a) => { };
    public Delegates.HitEvent OnDamageTaken = (a) => { };

    /// <summary>
    /// Static, so it fires for every entity that dies.
    /// </summary>
    public static Delegates.EntityEvent EntityKilledEvent = (a) => { };

    /// <summary>
    /// Looks up the attach slot by enum index and falls back to the entity's own transform when
    /// there is no helper or the slot is empty.
    /// </summary>
    public Transform GetAttach(enAttach attachId)
    {
        if (animHelp)
        {
            return animHelp.attachs[(int)attachId] ?? transform;
        }
        else
        {
            return transform;
        }
    }

    /// <summary>
    /// Ignored without a helper or a transform, so slots cannot be cleared through this method.
    /// </summary>
    public void SetAttach(enAttach attachId, Transform newAttach)
    {
        if (!animHelp || !newAttach) return;
        animHelp.attachs[(int)attachId] = newAttach;
    }

    /// <summary>
    /// Measured on the GameTime clock; since lastSkillUseTime starts at 0, this equals elapsed game
    /// time until a skill records a use.
    /// </summary>
    public float timeSinceLastSkillUse
    {
        get
        {
            return GameTime.time - lastSkillUseTime;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        animHelp = GetComponent<AnimationHelper>();
        if (animHelp) { animHelp.Init(this); }

        // Captured before any SetTag call so Resurrect can restore it.
        originalTag = tag;
        SetHostileTag();
        // Built from maxMana here because inspector values have been applied by Awake.
        mana = new ManaResource(maxMana);

        skillManager = go.AddComponentIfMissing<SkillManager>();
        gearManager = go.AddComponentIfMissing<GearManager>();
        buffManager = go.AddComponentIfMissing<BuffManager>();

        buffManager.AddBuff(new GenericModifierBuff(defaultBuffs, true), true);

        // Falls back to the shared default effect when the inspector left it empty.
        if (!takeDmgEffect) takeDmgEffect = DefaultStuff.inst.defaultDamageTakenEffect;
        moveDirection = Vector3.right;

        startPosition = pos;
    }

    protected virtual void Start()
    {


        // Shifts by the height difference so y ends at 0.1, e.g. y 2 moves by -1.9.
        transform.Translate(new Vector3(0, 0.1f - transform.position[1], 0));

        // Recorded again after the height change, replacing the value from Awake.
        startPosition = pos;


        if (!GetComponentInChildren<Light>()) { Debug.Log(name + "/" + entityName + " is missing head light!"); }


        //Shadow
        var col = GetComponent<CapsuleCollider>();
        // A shadow is added only when both a capsule collider and the prefab exist; a radius of
        // 0.5 scales the prefab by 0.35.
        var shadowPrefab = DefaultStuff.inst.prefabs.roundShadowObj;
        if (col && shadowPrefab)
        {
            var shadow = Instantiate(shadowPrefab);
            shadow.transform.parent = transform;
            shadow.transform.localScale *= col.radius * 0.7f;
            shadow.transform.localPosition = Vector3.up * 0.05f;
        }
    }

    public virtual void InitializeGear()
    {
        if (gearPrefabs != null)
        {
            foreach (var gear in gearPrefabs.Where(g => g != null))
            {
                Item.CreateAndEquip(gear, this);
            }
        }

        if (randomGearPrefabs != null)
        {
            // Entries whose PickOne returns null are skipped; the filter is lazy and runs during
            // the loop.
            var legitLeRandomGears = randomGearPrefabs.Where(g => g.PickOne() != null);
            foreach (var randGear in legitLeRandomGears)
            {
                // Equips when the roll beats chanceToNotHave, so 0.3 gives about a 70% chance.
                if (Random.value > randGear.chanceToNotHave)
                {
                    Item.CreateAndEquip(randGear.PickOne(), this);
                }
            }
        }

        if (startItems != null)
        {
            foreach (var itemPref in startItems.Where(g => g != null))
            {
                Item.CreateAndAddToInventory(itemPref, this);
            }
        }
    }

    protected virtual void Update()
    {
        // While paused, living entities only idle; death checks, regeneration, damping and room
        // checks all wait.
        if (GameC.paused)
        {
            if (alive) Animate(enAnimID.idle,0.2f,1f);
            return;
        }
        // Runs before the alive test so an entity that reached 0 health skips its actions this
        // frame.
        DeathCheck();

        if (alive == true)
        {
            if (buffManager.stunned)
            {
                Animate(enAnimID.stunned, 0.3f, 1);
            }
            else
            {
                // Per-second base rates are multiplied by the buff modifiers before being scaled
                // by frame time.
                RegenerateMana(manaRegenRate * buffManager.GetMod(enBuffMod.manaReg));
                RegenerateHealth(healthRegenRate * buffManager.GetMod(enBuffMod.healthReg));

                Actions();
            }
        }
        // Spin is cleared and linear velocity loses 10% every frame, so the damping depends on
        // frame rate.
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            GetComponent<Rigidbody>().velocity *= 0.9f;
        }

        ReturnToRoomIfNeeded();
    }

    /// <summary>
    /// Does nothing when there is no active room or a Wall layer surface lies within 5 units below
    /// a point 1 above the entity. Players step toward the room up to nine times, one unit per
    /// step, and snap to the first wall hit; anything else, or a player with no hit, jumps to the
    /// room's position.
    /// </summary>
    protected void ReturnToRoomIfNeeded()
    {
        //If no use, don't check
        if (!GameC.activeRoom || Physics.Raycast(pos + Vector3.up, Vector3.down, 5f, LayerMask.GetMask("Wall")))
        {
            return;
        }

        if (this is Player)
        {
            RaycastHit hit;
            Vector3 castPoint = pos;
            for (int i = 1; i < 10; i++)
            {
                // The direction is taken from the unmoved pos, so the steps run in a straight
                // line, e.g. the third probe is 3 units toward the room at height 1.
                castPoint += (GameC.activeRoom.pos - pos).normalized;
                castPoint.y = 1;
                if (Physics.Raycast(castPoint, Vector3.down, out hit, 5f, LayerMask.GetMask("Wall")))
                {
                    pos = hit.point;
                    return;
                }
            }
        }

        pos = GameC.activeRoom.transform.position;
    }

    /// <summary>
    /// Hook for subclass behaviour, called only while alive, unpaused and not stunned.
    /// </summary>
    protected virtual void Actions() { }

    protected void RegenerateMana(float rate)
    {
        ChangeMana(rate * Time.deltaTime);
    }
    protected virtual void RegenerateHealth(float rate)
    {
        ChangeHealth(rate * Time.deltaTime);
    }

    public virtual void Animate(enAnimID anim, float fadeTime = 0.2f, float animSpeed = 1, bool fromStart = false)
    {
        if (animHelp)
            animHelp.Animate(anim, fadeTime, animSpeed, fromStart);
    }

    /// <summary>
    /// Unlike Animate, this needs an AnimationHelper to be present.
    /// </summary>
    public float AnimationEffectTime(enAnimID anim)
    {
        return animHelp.animationDatas[(int)anim].effectTime;
    }

    /// <summary>
    /// Any tag other than Player or Enemy gets "Nothing" as its hostile tag.
    /// </summary>
    private void SetHostileTag()
    {
        if (tag == "Player")
        {
            hostileTag = "Enemy";
        }
        else if (tag == "Enemy")
        {
            hostileTag = "Player";
        }
        else
        {
            hostileTag = "Nothing";
        }
    }

    /// <summary>
    /// Dead entities keep their tag.
    /// </summary>
    public void SetTag(string newTag)
    {
        if (!alive) return;
        tag = newTag;
        SetHostileTag();
    }

    /// <summary>
    /// Friendliness is a plain tag comparison; hostileTag is not consulted.
    /// </summary>
    public bool TargetIsFriendly(DamageableObject targ)
    {
        return (targ.tag == tag);
    }

    public void InterruptSkills()
    {
        skillManager.InterruptSkills();
    }

    /// <summary>
    /// Adds the skill as a component on the entity's own object and registers it with the skill
    /// manager.
    /// </summary>
    public T NewSkill<T>() where T : Skill
    {
        T skill = go.AddComponent<T>();
        skillManager.AddSkill(skill);
        return skill;
    }

    public void ChangeMana(float amount)
    {
        mana.Add(amount);
    }
    public void ChangeHealth(float amount, bool currentMaxToo = false)
    {
        health.Add(amount);
        // The restorable amount is raised only for positive amounts.
        if (currentMaxToo && amount > 0)
        {
            health.AddRestorableAmount(amount);
        }
    }

    public virtual void DoDamage(DamageableObject target, float Amount, enAttackType type = enAttackType.basic, Skill source = null)
    {
        // The dealer's dmgDone modifier scales the damage before the hit is built.
        Amount *= buffManager.GetMod(enBuffMod.dmgDone);

        var theHit = new Hit(Amount, this, target, type, source);

        target.TakeDamage(theHit);
        // Periodic and reaction hits do not trigger attack buffs, while OnDamageDone fires for
        // every hit after the target has processed it.
        if (theHit.attackType != enAttackType.periodic && theHit.attackType != enAttackType.reaction)
        {
            buffManager.OnAttack(theHit);
        }
        OnDamageDone(theHit);
    }

    public override void TakeDamage(Hit hit)
    {
        lastDamageTakenTime = GameTime.time;
        // The pre-reduction value decides below whether a floating number appears.
        float EffectivenessCheck = hit.damage;

        if (hit.attackType != enAttackType.trap)
            hit.damage = NumberUtils.RoundToIntRandomly(buffManager.ReducedDamage(hit.damage));
        // TakeHit and OnDamageTaken receive the reduced hit before health is changed, so whatever
        // damage they leave is what gets subtracted.
        buffManager.TakeHit(hit);


        OnDamageTaken(hit);

        ChangeHealth(-hit.damage);

        if (hit.damage > 0)
        {
            PlaySound(EntitySoundSet.enSo.takedmg);
            if (takeDmgEffect)
            {
                Effect.Create(takeDmgEffect, GetAttach(enAttach.chest));
            }
        }

        if (EffectivenessCheck > 0)
        {
            // Text size grows with damage, e.g. 20 gives 46, clamped to 10..60; a hit reduced to 0
            // still shows at size 16.
            int size = Mathf.Clamp((int)(hit.damage * 1.5f + 16), 10, 60);
            Vector3 pos = transform.position + Random.insideUnitSphere / 2;
            FloatingText.DamageNumber(-1 * hit.damage, pos, hit.attackType, size, 1f, true);
        }
    }

    public void TakeHealing(float amount, bool displayFloating = true, bool currentMaxToo = false)
    {
        ChangeHealth(amount, currentMaxToo);
        if (amount > 0 && displayFloating)
        {
            // E.g. healing 10 gives size 35, clamped to 20..50.
            int size = Mathf.Clamp((int)(amount * 1.5f + 20), 20, 50);
            FloatingText.HealNumber(amount, pos + Random.onUnitSphere * 0.5f, size, 1, true);
        }
    }

    protected override void DeathCheck()
    {
        if (health.amount <= 0 && alive)
        {
            // Die runs before the kill event, and skills are interrupted afterwards.
            Die();
            if (EntityKilledEvent != null)
                EntityKilledEvent(this);

            InterruptSkills();
        }
    }

    protected override void Die()
    {
        base.Die();

        Animate(enAnimID.death);

        // Only permanent buffs survive death.
        buffManager.RemoveNonPermanentBuffs();
    }

    protected void RemoveFromGame(Room room = null, bool checkAlive = true)
    {
        // Unity's null check, so calls on an already destroyed entity do nothing; otherwise the
        // object is destroyed when checkAlive is false or the entity is dead.
        if (this)
        {
            if (!checkAlive && go)
            {
                Destroy(go);
            }
            else if (!alive && go)
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Refills health, restores the tag from Awake and re-enables collisions and gravity; it needs
    /// a Rigidbody and moves the entity to world y 0.
    /// </summary>
    public void Resurrect()
    {
        health.Set(health.max, true);
        alive = true;
        tag = originalTag;
        SetHostileTag();

        GetComponent<Rigidbody>().detectCollisions = true;
        GetComponent<Rigidbody>().useGravity = true;
        transform.Translate(new Vector3(0, -transform.position.y, 0), Space.World);
    }

    public override string ToString()
    {
        // Health values are truncated to whole numbers for display.
        return string.Format("[Entity {0}, hp {1}/{2}]", entityName, (int)health.amount, (int)health.max);
    }

    public virtual void RefreshGUI()
    {

    }
}
