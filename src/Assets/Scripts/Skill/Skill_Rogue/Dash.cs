/*
 * Moves the owner in a straight line over the cast time. `StartCast` fixes direction and speed,
 * turns the owner, fires the effect at once and can disable the owner's collider. `Refresh` moves
 * the owner each frame and, for players with `dealsDamage`, hits targets in `radius`. `EndCast`
 * runs the first hit if not interrupted and restores the collider. Casting needs a positive speed
 * modifier.
 */
using UnityEngine;

namespace NsSkill
{
    public class Dash : MovementSkill
    {
        private Vector3 direction;
        private float speed;

        [SerializeField] private bool passThroughEnemies;
        [SerializeField] private bool dealsDamage;

        public Dash()
        {
            range = 4f;
            skillName = "Dash";
            manaCost = 2f;
            baseCastTime = 1f;
            baseCoolDown = 0.7f;
            animId = enAnimID.dash;

            speed = 24f;
            // The cast time is the travel time: 4 / 24 ≈ 0.167 seconds.
            baseCastTime = range / speed;
        }

        protected override void Awake()
        {
            base.Awake();

            canCastOutsideRange = true;
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            // Speed is recomputed from the modified cast time so the dash still covers `range`;
            // for example, 4 units over 0.2 seconds gives 20 units per second.
            speed = range / modifiedCastTime;
            direction = targetPos - owner.pos;
            owner.transform.rotation = Quaternion.LookRotation(direction);

            // Passive triggers and the effect fire at cast start rather than at effect time.
            TriggerPassiveSkills(enSkillEvent.skillEffect, targetPos, target);
            SkillEffect();

            if (passThroughEnemies)
            {
                // With the collider off, the owner passes through other colliders. `EndCast` turns
                // it back on whether or not the cast was interrupted.
                owner.GetComponent<Collider>().enabled = false;
            }
        }

        protected override void EndCast(bool interrupted)
        {
            base.EndCast(interrupted);

            if (!interrupted)
            {
                FirstHit(owner);
            }

            if (passThroughEnemies)
            {
                owner.GetComponent<Collider>().enabled = true;
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            RaycastHit hit;

            // Nothing moves while paused or when the speed modifier is zero or below.
            if (!GameC.paused && owner.buffManager.GetMod(enBuffMod.speed) > 0)
            {
                // Movement stops only when a ray cast from one unit above the owner hits a
                // `WallTile` within 1 unit; no hit, or any other hit, lets it move.
                if (!Physics.Raycast(owner.pos + Vector3.up, direction, out hit) || hit.transform.tag != "WallTile" || hit.distance > 1f)
                {
                    owner.transform.position += direction.normalized * Time.deltaTime * speed;
                }
            }

            // Path damage applies only when the owner is a player.
            if (dealsDamage && owner is Player)
            {
                ArrayHitTarget(GetHitTargetsInSphere(owner.pos, radius));
            }
        }

        protected override void DoHit(DamageableObject targetHit)
        {
            base.DoHit(targetHit);
            owner.DoDamage(targetHit, modifiedPower, enAttackType.melee, this);
        }

        public override bool CanCast(Entity skillTarget, Vector3 TargetPos)
        {
            return owner.buffManager.GetMod(enBuffMod.speed) > 0 && base.CanCast(skillTarget, TargetPos);
        }

        protected override void Animate(bool fromStart = false)
        {
            // Scales the animation so its effect frame lands at the end of the cast. For example,
            // an effect time of 0.3 over a 0.15 second cast gives a factor of 2; with no effect
            // time the factor is 1.
            float effectTime = owner.animHelp.animationDatas[(int)animIdOnThisCast].effectTime;

            if (effectTime <= 0)
            {
                owner.Animate(animIdOnThisCast, 0.1f, 1f, fromStart);
            }
            else
            {
                owner.Animate(animIdOnThisCast, 0.1f, effectTime / modifiedCastTime, fromStart);
            }
        }

        public override string DescriptionMiddlePart()
        {
            string text = string.Empty;
            text += "\nDash forward a short distance,";

            if (dealsDamage && power > 0f)
            {
                text += string.Format(" dealing {0} damage and", power);
            }

            text += " interrupting enemies along the path. Incoming attacks are ignored while dashing.";

            return text;
        }
    }
}
