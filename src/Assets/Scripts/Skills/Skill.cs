/*
 * Defines the abstract base component for skills cast by an entity or carried on a gear item,
 * covering casting, channelling, cooldown, mana, hits, passive triggers, sounds and descriptions.
 * A cast enters through AttemptCast, which checks CanCast and clamps the target point. StartCast
 * then spends mana and starts the cooldown, and either runs SkillEffect at once for instant skills
 * or starts the casting and effect timers. While the casting timer runs, Update calls Refresh,
 * which fires SkillEffect when the effect timer is due, chains channel rounds and calls EndCast
 * when the casting timer finishes. Subclasses fill SkillEffect and DoDamage and report contacts
 * through HitTarget, which records targets per effect and applies sound, damage, passive triggers,
 * buffs and bonus effects. Passive skills are reached through the owner's damage events or other
 * skills' trigger lists, and go straight to SkillEffect without a cast.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using NsGear;

namespace NsSkill {
    /// <summary>
    /// Awake reads owner and gear from this same GameObject, so a skill on a gear item links to
    /// that gear and a skill on an entity takes that entity as owner.
    /// </summary>
    public abstract class Skill : MonoBehaviour {
        [HideInInspector]
        public Entity owner;
        public string skillName; // script skill name
        public Texture2D skillIcon;
        [HideInInspector]
        public Gear gear; // the item this skill belongs to if its owned by gear, otherwise null
        public enAnimID animId = enAnimID.empty;
        public enAnimID animId2 = enAnimID.empty; // can be used to alternate two different anims on channelled skills
        /// <summary>
        /// Chosen anew on each cast and channel round, alternating between animId and animId2 when
        /// animId2 is set; Animate reads it to pick the clip and its timing data.
        /// </summary>
        protected enAnimID animIdOnThisCast;
        protected bool atLeastOneEnemyHitOnThisCast = false; // set to true on the first hit of a cast. used for synergy melee combo advancement and enchants

        /// <summary>
        /// Enchants on the gear multiply this in modifiedPower, e.g. 1.5 means 150% before
        /// enchants.
        /// </summary>
        public float power = 1; // 1-based skill power. 1 = 100%

        public float range; // max distance from target to cast
        public float radius = 2; // area-of-effect at impact
        public float manaCost;
        public string additionalDescription = string.Empty; // appended to end of description
        [SerializeField]
        public float baseCoolDown;
        /// <summary>
        /// Built in Awake with a zero interval; TriggerCoolDown restarts it, and onCooldown and
        /// GetRemainingCd read it.
        /// </summary>
        protected Timer coolDownTimer;
        public float baseCastTime = 0.7f; // casting time
        public float effectTime = 0.8f;
        protected Timer skillEffectTimer; // the time before the effect happens and SkillEffect gets called
        protected Timer castingTimer; // how long it takes to cast the spell, in seconds
        public ChannellingVars channelVars;
        [System.Serializable]
        public struct ChannellingVars {
            public bool channelEnabled;
            public int channelTimes;
            public float channelInterval;
            [HideInInspector]
            public int currentChannelRound;
            public bool continueSameAnim;
            /// <summary>
            /// True from the second round on, since round 0 is the first effect.
            /// </summary>
            public bool channelStarted { get { return channelEnabled && currentChannelRound > 0; } }
            public bool continueChannel { get { return channelEnabled && currentChannelRound < channelTimes-1; } }
        }
        public bool castWhileMoving = false;
        public bool instant; // the effect happens instantly, without telegraph
        [HideInInspector]
        protected bool requiresTarget = false; // skill must be hold a 'target' entity to be castable, otherwise its is impossible to cast
        public bool canHitSameTargetMultipleTimes = false; // can multi-hit the same target with area-of-effect
        /// <summary>
        /// Zero or less means no limit; otherwise HitTarget refuses new targets once this many are
        /// recorded for the current effect.
        /// </summary>
        public int targetLimit; // the max number of targets this skill can hit
        public bool notOnGlobalCd; // if true this skill has no global cooldown
        public bool canCastOutsideRange; // if true this skill is castable even if its out of specified range
        public BonusEffects bonusEffectsOnHit; // extra effects such as stun when hit
        [System.Serializable]
        public class BonusEffects {
            public bool stunning; public float stunDuration = 1;
            public bool hasModifiers; public BuffModifiers modifiers; public GameObject modParticles; public float modDuration = 1;
        }
        public SkillUseConditions useConditions;
        [System.Serializable]
        public class SkillUseConditions {
            public bool damageTaken; public float windowAfterDamageTaken = 3; // use skill X seconds after taking damage 
            public bool CastAllowed(Skill sk) {
                bool cast = true;
                // Example: with windowAfterDamageTaken 3, a timeSinceLastDamageTaken of 1.2 allows
                // the cast and 3.5 blocks it.
                if (damageTaken) cast &= sk.owner.timeSinceLastDamageTaken < windowAfterDamageTaken;
                return cast;
            }
        } 

        /// <summary>
        /// Each entry pairs another skill with the enSkillEvent that fires it; TriggerPassiveSkills
        /// skips entries whose skill is missing.
        /// </summary>
        public PassiveSkillTrigger[] passiveSkillTriggers; // link to 1 or more skills that get cast after this skill is cast (passive skills)
        public PassiveVars passiveVars; // skill has a passive event where you don't need to activate the skill by pressing hot key, instead it activates when certain event gets tiggered
        [System.Serializable]
        public struct PassiveVars {
            public bool isPassive;
            public bool triggerOnDamageDone;
            public bool triggerOnDamageTaken;
            public string triggerAdditionalDescription;
            public bool canTriggerItself; // if true the passive trigger effect will trigger this skill's passive trigger effect as well
        }
        public GameObject castingParticles;
        public bool castingParticleSizeEqualsRadius;
        public bool useWeaponTrailParticles;
        public GameObject effectParticles;
        public GameObject hitParticles;
        protected GameObject createdParticle;
        public bool useSpecialParticleColor; // allows specific particle colors
        public Color particleColor; // color used when useSpecialParticleColor is set
        /// <summary>
        /// Filled by CreateParticlesOnStart and handed to ParticleManager.DestroyParticles in
        /// EndCast. It stays null until the first non-instant cast, which is why EndCast checks it.
        /// </summary>
        protected GameObject[] particlesOnCast; // created casting particles
        public enAttach launchTransform;
        public enAttach hitAttach = enAttach.chest; // where do the particles attach when this entity is hit?
        public GameObject targetingParticles;
        [HideInInspector]
        public Entity target; // the current skill target
        /// <summary>
        /// Holds the target's position at the moment StartCast or PassiveSkillEffect ran; it does
        /// not follow the target afterwards.
        /// </summary>
        protected Vector3 targetPos; // the current skill target position

        [HideInInspector]
        public List<DamageableObject> targetsHitBySkill; // targets that have been hit by this skill if its area-of-effect
        [HideInInspector]
        public List<Buff> BuffsAddedOnHit; // buffs added to targets on hit
        
        public SoundPrefab castingSound;
        public SoundPrefab hitSound;
        public SoundPrefab effectSound;
        public SkillSoundSet soundSet;

        public SkillEnemyVars enemyVars;
        [System.Serializable]
        public struct SkillEnemyVars {
            public float priority;
            public bool enemiesSayNameOnCast; // if true enemy messages their skill name when casting
        }
        public SynergyVars synergy;
        [System.Serializable]
        public struct SynergyVars {
            public bool advancesMeleeCombo; // if true the skill advances enemy melee combo position
        }
        /// <summary>
        /// Applies only to Player owners and never slows them, since castSpeedMultiplier takes
        /// Mathf.Max(1, value).
        /// </summary>
        public float playerCastSpeedMultiplier = 1;

        public string hostileTag { get { return owner.hostileTag; } }

        /// <summary>
        /// Sets defaults for a plain melee skill; Unity afterwards writes saved serialized values
        /// over these fields.
        /// </summary>
        public Skill() {
            enemyVars.priority = 1;
            launchTransform = enAttach.rightHand;
            skillName = "Melee Attack";
            castWhileMoving = false;
            radius = 1; range = 2; baseCastTime = 0.7f; effectTime = 0.8f; baseCoolDown = 1.5f;
            power = 1;
            if (animId == enAnimID.empty)
                animId = enAnimID.melee_1;
            // Overrides the earlier assignment, so the default priority ends up 3.
            enemyVars.priority = 3;
        }

        #region general
        // determines if this skill should be used when the entity (usually enemy) thinks it should use a skill
        public virtual float GetPriority() {
            // Discards the chosen target and position.
            Entity skillTarget = null; Vector3 skillPos = Vector3.zero;
            return GetPriority(out skillTarget, out skillPos); 
        }
        /// <summary>
        /// Aims at the owner's current target and returns -1 when CanCast fails, else
        /// enemyVars.priority; owner.target is read before any check, so it must be set.
        /// </summary>
        public virtual float GetPriority(out Entity skillTarget, out Vector3 skillPos) {
            skillTarget = owner.target;
            skillPos = skillTarget.pos;
            if (!CanCast(skillTarget, skillPos))
                return -1;
            return enemyVars.priority;
        }
        /// <summary>
        /// Timers are built from the serialized times first, then owner and gear are looked up on
        /// this GameObject.
        /// </summary>
        protected virtual void Awake() {          
            skillEffectTimer = new Timer(effectTime);
            castingTimer = new Timer(baseCastTime);
            coolDownTimer = new Timer(0, Timer.enTimerType.oneShot, false, true);
            targetsHitBySkill = new List<DamageableObject>();
            InitBuffsAddedOnHit();

            if (GetComponent<Gear>())
                gear = GetComponent<Gear>();
            if (GetComponent<Entity>())
                owner = GetComponent<Entity>();
            
            // Gear-owned skills skip this, so their passive events stay unhooked until
            // Activate(true) is called.
            if (!gear)
                Activate(true); // activate skills that are not belonging to any gear item
            // The gear item's sound set fills in only when the skill has none of its own.
            if (!soundSet && gear && gear.skillSoundSet)
                soundSet = gear.skillSoundSet;
            requiresTarget = false;

            // Keeps the effect inside the cast window: baseCastTime 0.7 with effectTime 0.8 gives
            // 0.63, so SkillEffect fires before the casting timer ends and EndCast stops both
            // timers.
            if (effectTime > baseCastTime) // has to be guaranteed
                effectTime = baseCastTime * 0.9f;
        }
        void Start() {
            // A stored colour with no alpha gets alpha 1, so a colour picked without alpha still
            // shows when tinting particles.
            if (particleColor.a <= 0) particleColor.a = 1;
        }
        void InitBuffsAddedOnHit() {
            if (BuffsAddedOnHit == null)
                BuffsAddedOnHit = new List<Buff>();
        }
        /// <summary>
        /// Subscribes or unsubscribes PassiveSkillEffect(Hit) on the owner's damage events
        /// according to the trigger flags, and does nothing without an owner. Each Activate(true)
        /// adds the handler again, so calls should alternate true and false.
        /// </summary>
        public void Activate(bool yes) {
            if (!owner) return;
            if (yes) {
                if (passiveVars.triggerOnDamageDone) 
                    owner.OnDamageDone += PassiveSkillEffect;
                if (passiveVars.triggerOnDamageTaken) 
                    owner.OnDamageTaken += PassiveSkillEffect;
            } else {
                if (passiveVars.triggerOnDamageDone) 
                    owner.OnDamageDone -= PassiveSkillEffect;
                if (passiveVars.triggerOnDamageTaken) 
                    owner.OnDamageTaken -= PassiveSkillEffect;
            }
        }
        /// <summary>
        /// Refresh runs only while the casting timer runs, so the effect timer is checked only
        /// inside the cast window.
        /// </summary>
        protected virtual void Update() {
            if (casting)
                Refresh();
        }
        #endregion

        #region casting stuff
        /// <summary>
        /// Example: baseCastTime 0.7 with a multiplier of 1.4 gives 0.5 seconds.
        /// </summary>
        public float modifiedCastTime { get { return baseCastTime / castSpeedMultiplier; } }
        public float modifiedEffectTime { get { return effectTime / castSpeedMultiplier; } }
        /// <summary>
        /// Product of the owner's castSpeed buff mod, for players max(1,
        /// playerCastSpeedMultiplier), and each gear enchant's castSpeed. Example: buff 1.2 with a
        /// player multiplier of 0.5 gives 1.2, as the player factor is raised to 1.
        /// </summary>
        protected virtual float castSpeedMultiplier {
            get {
                float mod = (owner ? owner.buffManager.GetMod(enBuffMod.castSpeed) : 1);
                if (owner is Player) mod *= Mathf.Max(1, playerCastSpeedMultiplier);
                if (gear) foreach (Enchant ench in gear.enchants) mod *= ench.modifiers.castSpeed;
                return mod;
            }
        }
        /// <summary>
        /// Multiplies power by each enchant's power modifier; owner buffs play no part. Example:
        /// power 1.5 with one enchant at 1.2 gives 1.8.
        /// </summary>
        protected virtual float modifiedPower {
            get {
                float p = power;
                if (gear) foreach (Enchant ench in gear.enchants) p *= ench.modifiers.power;
                return p;
            }
        }
        /// <summary>
        /// A higher coolDownRate shortens the cooldown: baseCoolDown 1.5 with a buff mod of 1.5 and
        /// no enchants gives 1 second.
        /// </summary>
        public float modifiedCoolDown {
            get {
                float mod = (owner ? owner.buffManager.GetMod(enBuffMod.coolDownRate) : 1);
                if (gear) foreach (Enchant ench in gear.enchants) mod *= ench.modifiers.cooldownRate;
                return baseCoolDown / mod;
            }
        }   
        /// <summary>
        /// Example: manaCost 10 with a buff mod of 0.8 and one enchant at 0.5 costs 4.
        /// </summary>
        public virtual float modifiedManaCost {
            get {
                float mod = (owner ? owner.buffManager.GetMod(enBuffMod.manaCost) : 1);
                if (gear) foreach (Enchant ench in gear.enchants) mod *= ench.modifiers.manaCost;
                return manaCost * mod;
            }
        }

        /// <summary>
        /// Returns false for passive skills or when CanCast fails. A point beyond range is pulled
        /// onto the range sphere around the owner: owner at the origin, range 2 and point (10,0,0)
        /// give (2,0,0). This matters for players, whom CanCast lets cast at any distance; when a
        /// target entity is given, StartCast uses its position instead.
        /// </summary>
        public virtual bool AttemptCast(Entity skillTarget, Vector3 TargetPos) {
            if (!passiveVars.isPassive && CanCast(skillTarget, TargetPos)) {
                if (!RangeUtils.WithinRange(owner, TargetPos, range)) {
                    TargetPos = owner.pos + (TargetPos - owner.pos).normalized * range; // keep it within range
                }
                owner.lastSkillUseTime = GameTime.time;
                StartCast(skillTarget, TargetPos);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mana and cooldown are charged up front, so an interrupted cast still pays both.
        /// </summary>
        protected virtual void StartCast(Entity SkillTarget, Vector3 TargetPos) {
            
            // An entity target overrides TargetPos; without one, target keeps whatever an earlier
            // cast or passive effect stored.
            if (SkillTarget) { // we're targetting a specific entity
                target = SkillTarget;
                targetPos = SkillTarget.pos;
            } else {
                targetPos = TargetPos;
            }
                        
            RemoveMana();
            TriggerCoolDown();

            // Instant skills run the same pre-effect steps as Refresh (sound, clearing the hit
            // list and first-hit flag, skillEffect passives) and do not start the casting timer.
            if (instant) {
                PlaySound(SkillSoundSet.enSo.castFinish, owner.GetAttach(launchTransform).position);
                targetsHitBySkill.Clear();
                atLeastOneEnemyHitOnThisCast = false;
                TriggerPassiveSkills(enSkillEvent.skillEffect, targetPos, target);
                SkillEffect();
            } else {                                    
                // The casting timer bounds the whole cast, and the effect timer marks when Refresh
                // fires SkillEffect inside it.
                castingTimer.Start(modifiedCastTime, true);
                skillEffectTimer.Start(modifiedEffectTime, true);                
                owner.skillManager.skillBeingCast = this;
                if (animId2 != enAnimID.empty) {                    
                    animIdOnThisCast = (animIdOnThisCast == animId ? animId2 : animId);
                } else {
                    animIdOnThisCast = animId;
                }
                // Restarts the clip from its start only when the same animation is already
                // playing, so back-to-back casts of one animation replay it.
                Animate(owner.animHelp.AnimationIsPlaying(animIdOnThisCast));
            }
                        
            StartSoundAndParticles();
            // Round 0 marks the first effect of a channel; ContinueChannel counts up from here.
            if (channelVars.channelEnabled) {
                channelVars.currentChannelRound = 0;
            }
            // Skills marked notOnGlobalCd leave the owner's global cooldown alone.
            if (!notOnGlobalCd) owner.skillManager.TriggerGlobalCoolDown();
            if (owner is Enemy && enemyVars.enemiesSayNameOnCast) {
                FloatingText.NonDamageText(skillName, owner.pos, 24, 1f, true, true, 2, true);
            }
            if (owner) owner.skillManager.castStartedEvent.Invoke(this);

            // startCast passives run last, after costs, timers and events, with the same target
            // and point as this cast.
            TriggerPassiveSkills(enSkillEvent.startCast, targetPos, target);
        }
        protected virtual void StartSoundAndParticles() {
            CreateParticlesOnStart();
            PlaySound(SkillSoundSet.enSo.casting, owner.pos);
        }
        /// <summary>
        /// Instant skills get no casting particles. Casting particles are parented to the launch
        /// attach point so they move with it, and castingParticleSizeEqualsRadius multiplies their
        /// scale by radius, e.g. radius 3 triples it.
        /// </summary>
        protected void CreateParticlesOnStart() {
            if (instant) return;
            List<GameObject> createdParticles = new List<GameObject>();
            if (useWeaponTrailParticles) {
                if (owner.gearManager.equippedWeapon != null)
                    createdParticles.Add(owner.gearManager.equippedWeapon.CreateTrailParticles());
            }
            if (castingParticles) {
                Transform attachTo = owner.GetAttach(launchTransform);
                createdParticle = Instantiate(castingParticles, attachTo.position, attachTo.rotation);
                if (castingParticleSizeEqualsRadius) 
                    createdParticle.transform.localScale *= radius;
                createdParticle.transform.parent = owner.GetAttach(launchTransform); // parent particles      
                createdParticles.Add(createdParticle);
            }
            particlesOnCast = createdParticles.ToArray();
            if (useSpecialParticleColor) {
                // Exceptions while tinting are caught and ignored; the loop stops at the first
                // one, and particles tinted before it keep the new colour.
                try { 
                    foreach (var plist in particlesOnCast.Select(o => o.GetComponentsInChildren<ParticleSystem>())){
                        ParticleManager.SetParticleSystemsColor(plist, particleColor);
                    }                    
                } catch {}
            }
        }
        [HideInInspector]
        public bool casting { get { return castingTimer.running; } }
        /// <summary>
        /// Makes two checks per frame: the effect timer fires SkillEffect and may restart both
        /// timers for the next channel round, then the casting timer ends the cast. Since
        /// ContinueChannel restarts castingTimer before the check below, a channel goes on until
        /// the last round, whose casting timer then runs out.
        /// </summary>
        public virtual void Refresh() {            
            if (skillEffectTimer.Check) {                
                #region do it
                PlaySound(SkillSoundSet.enSo.castFinish, owner.GetAttach(launchTransform).position);
                targetsHitBySkill.Clear();
                atLeastOneEnemyHitOnThisCast = false;
                TriggerPassiveSkills(enSkillEvent.skillEffect, targetPos, target);
                SkillEffect(); // DO IT!                
                if (channelVars.continueChannel) {
                    ContinueChannel();
                }
                #endregion
            }
            if (casting) {
                // EndCast stops both timers, yet Animate still runs in the frame the cast ends.
                if (castingTimer.Check)
                    EndCast(false);
                Animate();
            }
        }
        /// <summary>
        /// Example: channelInterval 0.4 restarts the effect timer at 0.4 s and the casting timer at
        /// 0.6 s, so the cast outlasts each effect by half an interval; the 0.05 floor keeps a zero
        /// interval from ending the cast at once.
        /// </summary>
        protected virtual void ContinueChannel() {
            skillEffectTimer.Start(channelVars.channelInterval, true);
            // With animId2 set only the id is swapped and the next Refresh animates it; otherwise
            // the same clip restarts unless continueSameAnim is set.
            if (animId2 != enAnimID.empty) {
                animIdOnThisCast = (animIdOnThisCast == animId ? animId2 : animId);
            } else {
                Animate(!channelVars.continueSameAnim);
            }
            channelVars.currentChannelRound++;
            castingTimer.Start(Mathf.Max(channelVars.channelInterval * 1.5f, 0.05f), true);
        }
        /// <summary>
        /// Hook for subclasses. The base class calls it at each effect moment, after clearing
        /// targetsHitBySkill.
        /// </summary>
        public virtual void SkillEffect() {
           
        }
        /// <summary>
        /// Calls PassiveSkillEffect on each linked skill whose event matches; passiveSkillTriggers
        /// is iterated unchecked, so it must not be null.
        /// </summary>
        public void TriggerPassiveSkills(enSkillEvent eve, Vector3 skillPos, DamageableObject skillTarg) {
            foreach (var pt in passiveSkillTriggers) {
                if (pt.skill && pt.triggeringEvent == eve) 
                    pt.skill.PassiveSkillEffect(skillTarg, skillPos);
            }
        }
        /// <summary>
        /// Takes the other party of the hit: the target when the owner attacked, the attacker when
        /// the owner was hit. Periodic damage is ignored, and so are hits from this skill unless
        /// canTriggerItself is set, which keeps a damage-done passive from firing itself again.
        /// </summary>
        public void PassiveSkillEffect(Hit hit) { // triggered when owner is hit or deals damage
            DamageableObject skillTarget = (hit.attacker == owner ? hit.target : hit.attacker);
            if (!skillTarget)
                return;
            if (hit.attackType == enAttackType.periodic)
                return;
            if (!passiveVars.canTriggerItself && hit.skill == this)
                return;
            PassiveSkillEffect(skillTarget, skillTarget.pos);
        }
        /// <summary>
        /// Runs the effect with no mana cost and no cast timers, and only while the cooldown has at
        /// most 0.5 s left, e.g. 0.3 s left still fires. Heal skills always aim at their owner, the
        /// point is pulled within range, and the cooldown restarts only if less than a full
        /// cooldown remains.
        /// </summary>
        public void PassiveSkillEffect(DamageableObject SkillTarget, Vector3 TargetPos) { // triggered by another skill's passive effect
            if (onCooldown && GetRemainingCd(false) > 0.5f) return;
            if (this is Heal) SkillTarget = owner;
            targetsHitBySkill.Clear();
            target = SkillTarget as Entity;
            targetPos = (SkillTarget ? SkillTarget.pos : TargetPos);
            targetPos = BringPositionWithinRange(targetPos);
            TriggerCoolDown();
            SkillEffect();
        }
        public virtual void EffectFromBuff() {
            // effect from buff these skils have
        }
        public virtual void EffectFromHit(Hit hit) {
            // effect skill gives when owner is hit
        }      
        #endregion

        #region end casting
        public virtual void SecondEffect() {
            // optional second effect
        }
        /// <summary>
        /// Returns false when nothing is being cast. Living enemies also get the global cooldown
        /// and at least 1.2 s of skill cooldown, and TriggerCoolDown keeps a longer remaining
        /// cooldown as it is.
        /// </summary>
        public virtual bool Interrupt() {
            if (casting) {
                if (owner is Enemy && owner.health > 0) { // enemies get a cooldown when interrupted
                    owner.skillManager.TriggerGlobalCoolDown();
                    TriggerCoolDown(1.2f, true);
                    FloatingText.NonDamageText("Interrupted!", owner.pos, 24, 0.7f, true, true, 2, true);
                }
                EndCast(true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Shared by normal completion and interruption; castFinishedEvent fires before the timers
        /// stop, and endCast passives fire only for casts that were not interrupted.
        /// </summary>
        protected virtual void EndCast(bool interrupted = false) {                        
            owner.skillManager.castFinishedEvent.Invoke(this);

            skillEffectTimer.Stop();
            castingTimer.Stop();
            if (!interrupted) 
                TriggerPassiveSkills(enSkillEvent.endCast, targetPos, target);            
            if (particlesOnCast != null) 
                ParticleManager.DestroyParticles(particlesOnCast.ToArray(), true);
        }
        #endregion

        #region cooldown
        /// <summary>
        /// A CoolDown of -1 means modifiedCoolDown. With the flag set the timer restarts only when
        /// less time is left than the new value, e.g. 2 s left and a 1.2 s request leaves 2 s; with
        /// the flag cleared it always restarts.
        /// </summary>
        public void TriggerCoolDown(float CoolDown = -1, bool setToValueOnlyIfCurrentCdIsLower = true) {
            if (CoolDown == -1)
                CoolDown = modifiedCoolDown;
            if (!setToValueOnlyIfCurrentCdIsLower || coolDownTimer.TimeRemaining < CoolDown)
                coolDownTimer.Start(CoolDown, true);
        }
        public virtual bool onCooldown { get { return !coolDownTimer.Check; } }
        #endregion

        #region mana
        /// <summary>
        /// Needs strictly more mana than the cost, e.g. 10 mana cannot pay a cost of 10; a cost of
        /// zero or below always passes.
        /// </summary>
        public virtual bool enoughMana { get { return owner.mana > modifiedManaCost || modifiedManaCost <= 0; } }
        protected void RemoveMana() {
            owner.ChangeMana(-1 * modifiedManaCost);
        }
        #endregion

        #region animation
        /// <summary>
        /// Speeds the clip so its effect moment lines up with the effect timer: a clip effectTime
        /// of 0.5 with a timer interval of 0.25 gives speed 2. A clip with no positive effectTime
        /// plays at speed 1.
        /// </summary>
        protected virtual void Animate(bool fromStart = false) {            
            float desiredClipLenght = owner.animHelp.animationDatas[(int)animIdOnThisCast].effectTime;
            float animSpeedModifier = 1;
            if (desiredClipLenght > 0)
                animSpeedModifier = desiredClipLenght / skillEffectTimer.interval;
            owner.Animate(animIdOnThisCast, 0.1f, animSpeedModifier, fromStart);
        }
        #endregion

        #region projectile hit mgmt
        // returns true if this is the first time hitting this target with this skill
        public virtual bool ProjectileHit(DamageableObject targetHit, Projectile projectile) {
            return HitTarget(targetHit);
        }
        /// <summary>
        /// Returns false for null, repeat or over-limit targets. Otherwise it records the target
        /// and returns true even when TargetCanBeHit rejects it and no damage is done, so such a
        /// target still counts toward targetLimit.
        /// </summary>
        public virtual bool HitTarget(DamageableObject targetHit) {
           
            #region early exits
            if (!targetHit) return false;
            if (!canHitSameTargetMultipleTimes && targetsHitBySkill.Contains(targetHit)) return false;
            // Example: with targetLimit 3, the fourth target is refused once three are recorded.
            if (targetLimit > 0 && targetsHitBySkill.Count() >= targetLimit) return false;
            #endregion

            // FirstHit runs on the first record of each effect, before the target is added, and
            // keeps its own flag as a second guard.
            if (targetsHitBySkill.Count == 0) 
                FirstHit(targetHit);
            targetsHitBySkill.Add(targetHit);
            if (SkillUtility.TargetCanBeHit(owner, targetHit))
                DoHit(targetHit);

            return true;
        }
        /// <summary>
        /// Once per effect, advances the first MeleeComboAttack in the owner's skill list when
        /// synergy asks for it, then lets each gear enchant react to the first target.
        /// </summary>
        protected virtual void FirstHit(DamageableObject targetHit) {
            if (atLeastOneEnemyHitOnThisCast)
                return;
            atLeastOneEnemyHitOnThisCast = true;
            if (synergy.advancesMeleeCombo) {
                var sArray = owner.skillManager.skillList.ToArray();
                if (sArray.Where(s => s is MeleeComboAttack).Count() > 0) {
                    MeleeComboAttack melee = sArray.Where(s => s is MeleeComboAttack).First() as MeleeComboAttack;
                    melee.AddComboStack();
                }
            }
            if (gear)
                foreach (var ench in gear.enchants)
                    ench.FirstHit(targetHit);
        }
        // useful for area-of-effects
        // default behaviour in area-of-effect projectiles. each target is given damage automatically
        // this method is required to change the damage system for example to damage enemies more than destroyables
        // or additional property effects
        protected virtual void DoHit(DamageableObject targetHit) {
            // Sound, damage and hit passives apply to any hittable object; particles, buffs and
            // bonus effects only to Entity targets.
            Entity targetHitEnt = targetHit as Entity;
            
            PlaySound(SkillSoundSet.enSo.hit, targetHit.pos);
            DoDamage(targetHit);
            TriggerPassiveSkills(enSkillEvent.hit, targetHit.pos, targetHit);
            if (!targetHitEnt) return;
            if (hitParticles && owner)
                Effect.Create(hitParticles, targetHitEnt.GetAttach(hitAttach).position, owner.transform.rotation);
            // The same Buff objects from the list are handed to AddBuff for each target hit.
            foreach (var b in BuffsAddedOnHit) {
                targetHitEnt.buffManager.AddBuff(b, true);
            }
            if (bonusEffectsOnHit != null) {
                if (bonusEffectsOnHit.stunning) 
                    targetHitEnt.buffManager.AddBuff(new StunDebuff(owner, bonusEffectsOnHit.stunDuration, true), true);
                if (bonusEffectsOnHit.hasModifiers) {
                    Buff b = new GenericModifierBuff(bonusEffectsOnHit.modifiers);
                    b.particles = bonusEffectsOnHit.modParticles;
                    b.duration = bonusEffectsOnHit.modDuration;
                    b.owner = owner;
                    // Gives the buff one attach slot holding the enum's default value.
                    b.attachTransforms = new enAttach[1];
                    targetHitEnt.buffManager.AddBuff(b, true);
                }
            }
        }
        protected virtual void DoDamage(DamageableObject targetHit) {
            
        }
        #endregion

        /// <summary>
        /// Only the owner's hostile tag and "Destroyable" count, so any other tag, the owner's own
        /// included, never passes.
        /// </summary>
        public bool TagIsHittable(string hitTag) {
            return hitTag == owner.hostileTag || hitTag == "Destroyable";
        }
        /// <summary>
        /// Collects each DamageableObject on a collider's own GameObject inside the sphere whose
        /// tag is hittable; Distinct drops repeats from objects with several colliders.
        /// </summary>
        protected DamageableObject[] GetHitTargetsInSphere(Vector3 point, float radius) {
            Collider[] hits = Physics.OverlapSphere(point, radius);           
            DamageableObject[] targHit = hits.Select(col => new { col, gob = col.gameObject })
                                        .Select(t => new { t, ent = t.gob.GetComponent<DamageableObject>() })
                .Where(t => t.ent != null && TagIsHittable(t.ent.tag))
                                        .Select(t => t.ent).Distinct().ToArray();            
            return targHit;
        }
        /// <summary>
        /// Tries every entry even after one succeeds, since |= does not short-circuit, and reports
        /// whether any was newly hit.
        /// </summary>
        protected bool ArrayHitTarget(DamageableObject[] ents) {
            bool hitAnyTarget = false;
            foreach (var ent in ents) 
                hitAnyTarget |= HitTarget(ent);
            return hitAnyTarget;
        }
        /// <summary>
        /// Uses a strict comparison, while CanCast accepts a distance equal to range.
        /// </summary>
        protected bool WithinRange(Vector3 pos) {
            return Vector3.Distance(owner.pos, pos) < range;
        }
        /// <summary>
        /// Builds a GenericModifierBuff from the given vars and puts it on the owner.
        /// </summary>
        protected void AddSelfBuff(BuffVars vars) {
            Buff b = new GenericModifierBuff(vars.modifiers);
            b.particles = vars.buffParticles;
            b.duration = vars.buffDuration;
            b.attachTransforms = vars.GetAttachs(true);
            owner.buffManager.AddBuff(b, true);
        }
        /// <summary>
        /// Without a sound set, picks a default set from DefaultStuff by skill subclass and stores
        /// it in soundSet, so the lookup happens once; an unmatched skill logs and plays nothing.
        /// </summary>
        public void PlaySound(SkillSoundSet.enSo enSound, Vector3 pos) {
            if (!soundSet) {
                DefaultStuff def = DefaultStuff.inst;
                if (this is Dash) soundSet = def.skillSoundSets.dash;
                else if (this is MeleeAttack || this is SpinToWin) soundSet = def.skillSoundSets.blade;
                else if (this is SelfBuff || this is SpawnEnemy || this is Heal) soundSet = def.skillSoundSets.buff;
                else if (this is RangedAttack || this is DelayedBlast || this is DelayedProjectiles || this is FireNova) soundSet = def.skillSoundSets.spell;
                else {
                    Debug.Log(name + " is missing a soundSet and default soundset was not found!");
                    return;
                }
            }
            switch (enSound) {
                case SkillSoundSet.enSo.casting:
                    SoundManager.PlayASound(soundSet.casting, pos);
                    break;
                case SkillSoundSet.enSo.castFinish:
                    SoundManager.PlayASound(soundSet.castFinish, pos);
                    break;
                case SkillSoundSet.enSo.hit:
                    SoundManager.PlayASound(soundSet.hit, pos);
                    break;
                case SkillSoundSet.enSo.specialEffect:
                    SoundManager.PlayASound(soundSet.specialEffect, pos);
                    break;
            }
        }

        /// <summary>
        /// Returns a fraction by default and seconds when percent is false: TimeRemainingPerc 0.25
        /// on a 4 s interval gives 1 s.
        /// </summary>
        public virtual float GetRemainingCd(bool percent = true) {
            return coolDownTimer.TimeRemainingPerc * (percent ? 1 : coolDownTimer.interval);
        }

        /// <summary>
        /// Vector3.zero only matters as the point when skillTarget is null.
        /// </summary>
        public virtual bool CanCast(Entity skillTarget) {
            return CanCast(skillTarget, Vector3.zero);
        }
        /// <summary>
        /// Uses the target entity's position when one is given, and players skip the range test.
        /// Casting is refused on cooldown, with too little mana, while the owner's skill manager
        /// reports a cast under way, when a required target is missing, or when useConditions block
        /// it.
        /// </summary>
        public virtual bool CanCast(Entity skillTarget, Vector3 TargetPos) {
            Vector3 targetPosition = (skillTarget ? skillTarget.pos : TargetPos);
            float distToTarg = Vector3.Distance(owner.pos, targetPosition);
            bool withinRange = owner is Player || distToTarg <= range;
            bool canCast = withinRange && (!requiresTarget || skillTarget)
                && (!onCooldown && enoughMana && !owner.skillManager.CastingSkill()) && useConditions.CastAllowed(this);
            return canCast;
        }

        /// <summary>
        /// Without an owner, or inside range, returns the point unchanged; otherwise moves it along
        /// the line from the owner to exactly range distance.
        /// </summary>
        protected Vector3 BringPositionWithinRange(Vector3 targ) {
            if (!owner || Vector3.Distance(targ, owner.pos) < range) return targ;
            return owner.pos + (targ - owner.pos).normalized * range; // move the target point within range to get the timers to start
        }
        /// <summary>
        /// Moving is allowed when the skill permits it or no cast is running.
        /// </summary>
        public bool canMove { get { return castWhileMoving || !casting; } }

        #region description
        /// <summary>
        /// Joins the passive or base text, the middle part after a space when it is not empty, and
        /// additionalDescription on a new line. DescriptionMiddlePart is called twice, so overrides
        /// should return the same text each time.
        /// </summary>
        public string GetDescription() {
            string toRet = (passiveVars.isPassive ? PassiveDescription() : BaseDescription());
            if (DescriptionMiddlePart() != string.Empty)
                toRet += " " + DescriptionMiddlePart();
            if (additionalDescription != string.Empty)
                toRet += "\n" + additionalDescription;
            return toRet;
        }
        public virtual string DescriptionMiddlePart() {
            return string.Empty;
        }
        /// <summary>
        /// Shows the modified mana cost but the base cooldown and cast time, so buffs and enchants
        /// change only the cost shown.
        /// </summary>
        protected virtual string BaseDescription()
        {
            return string.Format("{0}\nCost: {1} Cooldown: {2}s\nCast time: {3}s",
                    skillName, modifiedManaCost, baseCoolDown, baseCastTime);
        }
        /// <summary>
        /// Placeholder {2} puts the trigger notes inside the brackets, e.g. "Name [PASSIVE (effect
        /// on damage done)]" followed by a cooldown line.
        /// </summary>
        protected string PassiveDescription() {
            string passiveTriggers = string.Empty;
            if (passiveVars.triggerOnDamageDone)
                passiveTriggers += " (effect on damage done)";
            if (passiveVars.triggerOnDamageTaken)
                passiveTriggers += " (effect on damage taken)";
            if (passiveVars.triggerAdditionalDescription != string.Empty)
                passiveTriggers += " (" + passiveVars.triggerAdditionalDescription + ")";
            return string.Format("{0} [PASSIVE{2}]\nCooldown: {1}s",
                    skillName, baseCoolDown, passiveTriggers);
        }
        #endregion
    }
}
