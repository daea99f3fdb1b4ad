/*
 * Paladin block that turns the owner toward its target and, on effect, gives the owner a
 * half-second buff. The buff marks the owner as blocking and reacts to damage taken. When a hit
 * arrives, `EffectFromHit` damages a hostile attacker and shows particles on it. If the target
 * dies during the cast, the cast is interrupted and only half the cooldown is charged.
 */
using UnityEngine;

namespace NsSkill
{
    public class Block : Skill
    {
        public Block()
        {
            enemyVars.priority = 3f;

            power = 5f;
            range = 8f;

            animId = enAnimID.spell_notarget;

            requiresTarget = true;
            instant = true;

            hitAttach = enAttach.origin;
        }

        protected override void StartCast(Entity skillTarget, Vector3 TargetPos)
        {
            base.StartCast(skillTarget, TargetPos);

            // Turning is skipped when the skill targets its own owner.
            if (target != owner)
            {
                MovementFuncs.RotateToPoint(owner, target.pos, false, 0.3f);
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // `target` is set by the base `StartCast`. If it dies mid-cast, the cast ends and half
            // of `modifiedCoolDown` is charged, so a 6 second cooldown becomes 3.
            if (!target.alive)
            {
                Interrupt();
                TriggerCoolDown(modifiedCoolDown / 2, false);
            }
        }

        public override void SkillEffect()
        {
            SkillEffectOnBuff buff = new SkillEffectOnBuff(owner, this, 0.5f, castingParticles, true, true);
            buff.hasEffectOnDmgTaken = true;

            // Every modifier is 1 except the fifth, which is 0.1; which stat each position scales
            // is defined by `BuffModifiers`.
            BuffModifiers modifiers = new BuffModifiers(1, 1, 1, 1, 0.1f, 1, 1, 1);
            buff.SetModifiers(modifiers);

            buff.blocking = true;

            buff.attachTransforms = new enAttach[] { launchTransform };
            owner.buffManager.AddBuff(buff, true);
        }

        public override void EffectFromHit(Hit hit)
        {
            Entity attacker = hit.attacker;

            // Only attackers carrying the hostile tag are struck back; other hits cause no
            // reaction.
            if (attacker.tag == hostileTag)
            {
                DoHit(attacker);

                Effect.Create(effectParticles, attacker.pos, 0f, true);
            }
        }

        protected override void DoHit(DamageableObject targetHit)
        {
            base.DoHit(targetHit);
            // Deals the unmodified `power` as a reaction attack on top of the base hit handling.
            owner.DoDamage(targetHit, power, enAttackType.reaction, this);
        }

        public override string DescriptionMiddlePart()
        {
            return base.DescriptionMiddlePart() + string.Format("Block an attack within 0.5 seconds, damaging attacker for {0} and interrupting it.", power);
        }
    }
}
