/*
 * Self-buff skill that applies the configured self buff, runs the first hit on the owner, and adds
 * an absorb buff worth `modifiedPower` for the buff duration. Its AI priority rises with lower
 * health and with more recent damage.
 */
using UnityEngine;

namespace NsSkill
{
    public class AbsorbShield : SelfBuff
    {
        public AbsorbShield()
        {
            skillName = "Barrier";
        }

        public override string DescriptionMiddlePart()
        {
            string text = base.DescriptionMiddlePart();
            text += string.Format("\nShield yourself for {0} damage over {1} seconds.", modifiedPower, selfBuffVars.buffDuration);
            return text;
        }

        public override float GetPriority(out Entity skillTarget, out Vector3 skillPos)
        {
            skillTarget = owner;
            skillPos = skillTarget.pos;
            if (!CanCast(skillTarget))
            {
                // A return of -1 marks the skill as not castable right now.
                return -1;
            }

            // For example, at 40% health with 1 second since the last damage: 0.7 - 0.4 + (1 -
            // 0.25) = 1.05, before scaling. After 4 seconds the last term is 0, and it keeps
            // falling after that.
            float priority = 0.7f - owner.health.AmountPercentage + (1f - 0.25f * owner.timeSinceLastDamageTaken);
            priority *= enemyVars.priority;
            return priority;
        }

        public override void SkillEffect()
        {
            AddSelfBuff(selfBuffVars);

            FirstHit(owner);
            owner.buffManager.AddBuff(new AbsorbBuff(owner, modifiedPower, selfBuffVars.buffDuration, selfBuffVars.buffParticles, false), true);
        }
    }
}
