/*
 * Caster-centred area skill. Range matches radius, it may be cast with nothing in range, and its
 * effect spawns particles at the caster and hits everything within radius as melee damage.
 */
using UnityEngine;

namespace NsSkill
{
    public class FireNova : Skill
    {
        public bool multiplyEffectSizeByRadius;

        public FireNova()
        {
            radius = 5f;
            // Range is copied from radius once here; changing radius later leaves range unchanged.
            range = radius;

            skillName = "Fire Nova";
            castWhileMoving = false;

            baseCastTime = 0.8f;
            effectTime = 0.4f;
            baseCoolDown = 1f;

            power = 2f;
            manaCost = 3f;

            animId = enAnimID.spell_notarget;

            launchTransform = enAttach.origin;

            multiplyEffectSizeByRadius = true;
        }

        protected override void Awake()
        {
            base.Awake();

            canCastOutsideRange = true;
        }

        public override string DescriptionMiddlePart()
        {
            string s = string.Empty;
            s += string.Format("\nCreate an explosion centered on the caster which deals {0} damage with a radius of {1}", power, radius);

            return s;
        }

        public override void SkillEffect()
        {
            GameObject effect = Effect.Create(effectParticles, owner.pos, 0, true);

            // The particle object is scaled only when one was created and the flag is set; a
            // radius of 5 makes it five times its prefab scale.
            if (effect && multiplyEffectSizeByRadius)
            {
                effect.transform.localScale *= radius;
            }

            ArrayHitTarget(GetHitTargetsInSphere(owner.pos, radius));
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower, enAttackType.melee, this);
        }
    }
}
