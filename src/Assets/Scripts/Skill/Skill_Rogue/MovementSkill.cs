/*
 * Abstract base for skills that move their owner. For players, `StartCast` replaces the target
 * with a point `range` away along the input direction, or along the move direction when there is
 * no input. `SkillEffect` can add an immune modifier buff for players. For AI, `GetPriority`
 * chooses a position and priority from the enemy's primary role.
 */
using UnityEngine;

namespace NsSkill
{
    public abstract class MovementSkill : Skill
    {
        [SerializeField] protected bool hasSelfBuffs;
        [SerializeField] protected BuffVars selfBuffVars;
       
        public MovementSkill()
        {
            skillName = "Dash";
            baseCastTime = 0.5f;
            effectTime = 0.35f;
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            // Non-player owners keep the target position passed to the cast.
            if (owner is Player)
            {
                if (((Player)owner).GetMoveDir() != Vector3.zero)
                {
                    targetPos = owner.pos + ((Player)owner).GetMoveDir() * range;
                }
                else
                {
                    targetPos = owner.pos + owner.moveDirection * range;
                }
            }
        }

        public override void SkillEffect()
        {
            if (hasSelfBuffs && owner is Player)
            {
                // The buff uses the configured modifiers and duration, with immunity set.
                Buff newBuff = new GenericModifierBuff(selfBuffVars.modifiers, false);
                newBuff.duration = selfBuffVars.buffDuration;
                newBuff.immunity = true;

                owner.buffManager.AddBuff(newBuff, true);
            }
        }

        public override float GetPriority(out Entity skillTarget, out Vector3 skillPos)
        {
            // Priority is only asked of AI owners, so the owner is read as an `Enemy`.
            Enemy enemy = owner as Enemy;
            skillTarget = null;
            skillPos = Vector3.zero;
            float prio = enemyVars.priority;

            enEnemyRole primaryRole = enemy.enemyVars.primaryRole;

            if (primaryRole == enEnemyRole.healer || primaryRole == enEnemyRole.rangedDps)
            {
                // Healers and ranged damage dealers head toward the active room's position, 1.5 ×
                // `range` out plus a random offset of up to 0.3 × `range`, flattened and clamped
                // into range. Priority is highest near the target; with `range` 4 and the target 1
                // unit away it is multiplied by 0.75.
                skillPos = owner.pos + 1.5f * range * (GameC.activeRoom.pos - owner.pos).normalized + Random.onUnitSphere * range * 0.3f;
                skillPos.y = 0;
                skillPos = BringPositionWithinRange(skillPos);
                prio *= (1f - Vector3.Distance(owner.pos, enemy.target.pos) / range);
            }
            else
            {
                // Other roles aim 1.5 units past the target on the line from the owner. Priority
                // grows with distance as distance / `range` - 0.7; with `range` 4 it is 0 at 2.8
                // units and 0.3 at 4 units.
                skillPos = enemy.target.pos + (enemy.target.pos - owner.pos).normalized * 1.5f;
                skillPos = BringPositionWithinRange(skillPos);
                prio *= (Vector3.Distance(owner.pos, enemy.target.pos) / range - 0.7f);
            }

            // Returns -1 when the chosen position cannot be cast at.
            return CanCast(null, skillPos) ? prio : -1;
        }

        public override string DescriptionMiddlePart()
        {
            string text = string.Empty;
            text += "\nMove a short distance forwards.";

            return text;
        }
    }
}
