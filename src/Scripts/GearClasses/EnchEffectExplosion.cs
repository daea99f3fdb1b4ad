/*
 * Enchant effect that deals power as reaction damage to every hittable DamageableObject within
 * radius of either the hit target or the owner. It scales its particle effect to match that
 * radius.
 */
using System.Linq;
using NsSkill;
using UnityEngine;

namespace NsGear
{
    public class EnchEffectExplosion : EnchantEffect
    {
        public float radius = 5;
        public bool centerOnTargetHit;

        protected override void DoEffect(DamageableObject targetHit)
        {
            base.DoEffect(targetHit);
            // centerOnTargetHit chooses between the hit target and the owner as the center for
            // both the visuals and the damage sphere.
            var center = centerOnTargetHit ? targetHit.pos : owner.pos;
            var pe = Effect.Create(particleEffect, center + Vector3.up, Quaternion.identity, true);
            if (pe)
            {
                // The particle scale is multiplied by radius so the visuals follow the damage
                // area; with radius 5, a unit-scale effect becomes 5 times larger.
                pe.transform.localScale *= radius;
            }
            var colliders = Physics.OverlapSphere(center, radius);
            // Each collider is reduced to its DamageableObject and filtered by the gear skill's
            // hittable tags and by TargetCanBeHit. Distinct keeps an object with several colliders
            // from being damaged more than once.
            var sorted =
                colliders.Select(col => new {col, cob = col.gameObject})
                    .Select(a => new {a, ent = a.cob.GetComponent<DamageableObject>()})
                    .Where(a => a.ent && owningGear.skill.TagIsHittable(a.ent.tag) &&
                                SkillUtility.TargetCanBeHit(owner, a.ent))
                    .Select(a => a.ent).Distinct();
            foreach (var t in sorted)
            {
                owner.DoDamage(t, power, enAttackType.reaction);
            }
        }

        public override string description
        {
            get
            {
                var desc = "{0}% chance on hit to deal {1} AoE damage ";
                desc += centerOnTargetHit ? "centered on the enemy" : "around yourself";
                // Power is cast to int for display, so 7.9 shows as 7.
                return string.Format(desc, effectChanceText, (int)power);
            }
        }
    }
}
