/*
 * Base melee skill. It faces targetPos every frame, plays its start sound and particles partway
 * through the effect timer, and on SkillEffect damages spheres placed ahead of the caster.
 */
using UnityEngine;

namespace NsSkill
{
    public class MeleeAttack : Skill
    {
        public bool lineDamage;
        public float damageRange;

        bool startStuffShown;
        public float particleShowDelay = 0.7f;

        public MeleeAttack()
        {
            launchTransform = enAttach.rightHand;
            lineDamage = false;

            skillName = "Melee Attack";
            castWhileMoving = false;

            radius = 1.5f;
            range = 1.8f;
            damageRange = radius;

            baseCastTime = 0.8f;
            effectTime = 0.7f;
            baseCoolDown = 1.2f;

            power = 1;

            // Assigns melee_1 only when no animation was set before.
            if (animId == enAnimID.empty)
                animId = enAnimID.melee_1;

            enemyVars.priority = 3f;
        }

        protected override void Awake()
        {
			base.Awake();
			
            canCastOutsideRange = true;
        }

        public override void Refresh()
        {
            base.Refresh();

            owner.RotateToPoint(targetPos, true, 0.3f);

            // Sound and particles play once per cast, when TimeRemainingPerc drops below 1 -
            // particleShowDelay (0.3 at the default 0.7). StartCast clears the flag.
            if (!startStuffShown && skillEffectTimer.TimeRemainingPerc < 1f - particleShowDelay)
            {
                startStuffShown = true;
                base.StartSoundAndParticles();
            }

        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            startStuffShown = false;


            // Enemy owners start their cooldown at cast start, lasting 1.2 times the modified cast
            // time.
            if (owner is Enemy) TriggerCoolDown(modifiedCastTime * 1.2f, true);
        }

        /// <summary>
        /// Left empty, so calls through this override do nothing; Refresh plays them through base
        /// instead.
        /// </summary>
        protected override void StartSoundAndParticles()
        {
        }

        public override void SkillEffect()
        {
            DoMeleeHits();

        }

        protected override float castSpeedMultiplier
        {
            get
            {
                return base.castSpeedMultiplier;
            }
        }

        protected override float modifiedPower
        {
            get
            {
                // Players deal 25% more than other owners.
                float mul = (owner is Player) ? 1.25f : 1f;

                return base.modifiedPower * mul;
            }
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.melee, this);
        }

        protected virtual void DoMeleeHits()
        {
            // Damage along the line of damage multiple times from short to long
            if (lineDamage && damageRange > radius)
            {
                // Sphere centres start at radius/2 and step by 0.8 radius while below damageRange
                // - radius/2. With radius 1.5 and damageRange 4 they sit at 0.75, 1.95 and 3.15,
                // then the end sphere adds 3.25.
                for (float i = radius / 2f; i < damageRange - radius / 2f; i += (radius * 0.8f))
                {
                    Vector3 pos = owner.transform.position + i * owner.transform.forward;
                    ArrayHitTarget(GetHitTargetsInSphere(pos, radius));
                }
            }

            // With the defaults damageRange equals radius 1.5, so the only sphere is centred 0.75
            // ahead.
            Vector3 pos2 = owner.transform.position + (damageRange - radius / 2f) * owner.transform.forward;

            // Damage a radius at the very end of the range
            ArrayHitTarget(GetHitTargetsInSphere(pos2, radius));
        }

        public override string DescriptionMiddlePart()
        {
            string s = string.Empty;
            s += string.Format("\nStrike with your weapon, dealing {0} damage.", power);

            return s;
        }
    }
}
