/*
 * Projectile skill that turns the caster toward its aim while casting. When the effect fires, it
 * launches one projectile or an evenly spread cone from the launch attachment along a flat
 * direction. Flags can aim at the target's current position, or make projectiles pierce, boomerang
 * or explode. An exploding projectile damages everything within explosionRadius of the hit instead
 * of going through the base hit. Damage is ranged type using modifiedPower.
 */
using UnityEngine;

namespace NsSkill
{
    /// <summary>
    /// Projectile thrown at target or random direction
    /// </summary>
    public class RangedAttack : Skill
    {
        [SerializeField]
        protected GameObject projectilePrefab;

        [System.Serializable]
        public struct ConeVars
        {
            /// <summary>
            /// Total spread in degrees, split evenly around the aim direction.
            /// </summary>
            public float angle;
            /// <summary>
            /// Number of projectiles; below 2 a single projectile is fired.
            /// </summary>
            public int amount;
        }
        [System.Serializable]
        public struct BoomerangVars
        {
            public bool boomerangEnabled;
        }
        [System.Serializable]
        public struct ExplosionVars
        {
            public bool exploding;
            /// <summary>
            /// Scales the explosion effect and sets the radius of the damage sphere.
            /// </summary>
            public float explosionRadius;

        }

        public float projectileSpeed;
        public bool followTarget;
        public bool penetrating;

        public ConeVars coneVars;
        public BoomerangVars boomerangVars;
        public ExplosionVars explosionVars;

        public bool multiplyProjectileSizeByRadius = true;

        #region Constructor
        public RangedAttack()
        {
            range = 10f;
            projectileSpeed = 8f;

            skillName = "Ranged Attack";
            castWhileMoving = false;
            requiresTarget = true;

            baseCastTime = 0.6f;
            effectTime = 0.4f;
            baseCoolDown = 0.7f;

            power = 10;
            radius = 0.5f;

            animId = enAnimID.ranged_1;
            launchTransform = enAttach.weapon;
        }
        #endregion

        #region Unity Function

        protected override void Awake()
        {
			base.Awake();
			
            canCastOutsideRange = true;
        }

        #endregion

        #region Update Function

        /// <summary>
        /// Called once per frame while active
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            #region Casting
            if (casting)
            {
                // With followTarget the caster faces the target's current position instead of the
                // stored targetPos.
                Vector3 dest = followTarget ? target.pos : targetPos;
                owner.RotateToPoint(dest, true, 0.3f);
            }
            #endregion
        }

        #endregion

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);
        }

        #region Projectile Hit Action
        public override bool ProjectileHit(DamageableObject targetHit, Projectile projectile)
        {
            // Exploding projectiles skip the base hit. When the struck object can be hit, the
            // explosion is placed at its position raised to the projectile's height, and the
            // result of the area hit is returned. Otherwise false is returned.
            if (explosionVars.exploding)
            {
                if (SkillUtility.TargetCanBeHit(owner, targetHit))
                {
                    Vector3 hitpoint = targetHit.pos + Vector3.up * projectile.transform.position.y;
                    GameObject effect = Effect.Create(effectParticles, hitpoint, 0, true);
                    effect.transform.localScale *= explosionVars.explosionRadius;
                    return ArrayHitTarget(GetHitTargetsInSphere(hitpoint, explosionVars.explosionRadius));
                }

                return false;
            }

            return base.ProjectileHit(targetHit, projectile);
        }
        #endregion

        #region Skill Effect

        /// <summary>
        /// Called on skill event, will launch projectile
        /// </summary>
        public override void SkillEffect()
        {
            if (followTarget)
            {
                // Re-aims at the target's position at the moment of launch.
                targetPos = target.pos;
            }

            Vector3 pos = owner.GetAttach(launchTransform).position;

            // Measured from the caster's root rather than the launch point, then flattened.
            Vector3 dir = targetPos - owner.transform.position;
            dir.y = 0;

            ShootTarget(pos, dir);
        }


        #endregion

        #region Projectile Behavior

        protected virtual void ShootTarget(Vector3 launchPos, Vector3 dir)
        {
            // ShootProjectile is being calle with a Zero dir somewhere. So this fixes that
            if (dir == Vector3.zero)
            {
                dir = owner.transform.forward;
            }

            dir.y = 0;

            if (projectilePrefab == null)
            {
                Debug.LogWarning(owner.entityName + " is missing skill " + skillName + " projectileprefab!");
                return;
            }

            // Amounts below 2 fire once, which also keeps amount - 1 in the cone step from being
            // zero.
            if (coneVars.amount < 2)
            {
                LaunchProjectile(launchPos, dir);
            }
            else // Cone
            {
                for (int i = 0; i < coneVars.amount; i++)
                {
                    Vector3 eulerRot = Quaternion.LookRotation(dir).eulerAngles;

                    // Offsets run from -angle/2 to +angle/2 in equal steps; angle 30 with 4
                    // projectiles gives -15, -5, 5 and 15 degrees.
                    eulerRot.y += -(coneVars.angle / 2f) + i * coneVars.angle / (coneVars.amount - 1);

                    LaunchProjectile(launchPos, Quaternion.LookRotation(VectorUtility.EulerToDir(eulerRot)));
                }
            }
        }

        // Launch Projectiles
        protected Projectile LaunchProjectile(Vector3 LaunchPos, Vector3 Dir)
        {
            return LaunchProjectile(LaunchPos, Quaternion.LookRotation(Dir));
        }

        protected Projectile LaunchProjectile(Vector3 LaunchPos, Quaternion Dir)
        {
            // Passes speed, range, radius, the size-by-radius flag, penetration and the boomerang
            // flag to the projectile.
            return Projectile.LaunchProjectile(this, projectilePrefab, LaunchPos, Dir, projectileSpeed, range, radius, multiplyProjectileSizeByRadius, penetrating, boomerangVars.boomerangEnabled);
        }
        #endregion


        protected override void DoDamage(DamageableObject targetHit)
        {
            // Standard damage
            owner.DoDamage(targetHit, modifiedPower, enAttackType.ranged, this);
        }


        public override string DescriptionMiddlePart()
        {
            string s = string.Empty;
            // Optional prefix such as "piercing exploding ", inserted as argument {2}. The cone
            // sentence uses the same amount > 1 test as ShootTarget.
            string t = (penetrating ? "piercing " : string.Empty) + (explosionVars.exploding ? "exploding " : string.Empty);
            s += string.Format("\nLaunch a {2}projectile at an enemy within {1}, dealing {0} damage.", power, range, t);

            if (coneVars.amount > 1)
            {
                s += " Projectiles are launched in a cone pattern.";
            }

            if (boomerangVars.boomerangEnabled)
            {
                s += " Boomerangs back to you after reaching full range.";
            }

            return s;
        }
    }
}
