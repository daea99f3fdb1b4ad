/*
 * Ranged skill whose hit, after the normal base hit, moves either the target up to the caster or
 * the caster up to the target.
 */
using UnityEngine;

namespace NsSkill
{
    public class DeathGrip : RangedAttack
    {
        public bool pullTargetToOwner;
        public bool pullBehindTarget;

        public DeathGrip()
        {
            range = 12f;
            projectileSpeed = 16f;

            skillName = "Lengthy Grabby";
            castWhileMoving = false;

            pullTargetToOwner = true;

            baseCastTime = 0.6f;
            effectTime = 0.4f;
            baseCoolDown = 2f;

            power = 1f;
            radius = 0.5f;

            animId = enAnimID.ranged_1;

            launchTransform = enAttach.weapon;

            enemyVars.priority = 4f;
        }

        protected override void DoHit(DamageableObject targetHit)
        {
            base.DoHit(targetHit);

            // The direction is flattened so the move is horizontal; the moved entity takes the
            // other entity's height.
            Vector3 dir = targetHit.pos - owner.pos;
            dir[1] = 0f;

            // Owner at x 0 and target at x 10: the target goes to x 1.5, or x -1.5 with
            // pullBehindTarget. Otherwise the owner goes to x 8.5, or x 11.5 past the target.
            if (pullTargetToOwner)
            {
                targetHit.pos = owner.pos + dir.normalized * (pullBehindTarget ? -1.5f : 1.5f);
            }
            else
            {
                owner.pos = targetHit.pos - dir.normalized * (pullBehindTarget ? -1.5f : 1.5f);
            }
        }

        public override string DescriptionMiddlePart()
        {
            string s = base.DescriptionMiddlePart();
            s += string.Format("\nPulls target hit to owner.", power, range);

            return s;
        }
    }
}
