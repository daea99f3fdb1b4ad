/*
 * Extends a ranged attack so that each hit on an `Entity` also adds a damage-over-time debuff,
 * after the base hit handling. The debuff is built from the tick damage, duration, tick frequency,
 * stack limit and particle fields. Hits on damageable objects that are not an `Entity` get only
 * the base hit.
 */
using UnityEngine;

namespace NsSkill
{
    public class RangedWithDoT : RangedAttack
    {
        public GameObject dotParticles;
        public float tickDamage = 1f;
        public float dotDuration = 4f;
        public float dotTickFreq = 2f;
        public int dotStackMax = 1;

        protected override void DoHit(DamageableObject targetHit)
        {
            base.DoHit(targetHit);

            Entity entity = targetHit as Entity;
            if (!entity)
            {
                return;
            }

            entity.buffManager.AddBuff(new DotDebuff(owner, tickDamage, dotDuration, dotTickFreq, this, dotStackMax, dotParticles), true);
        }
    }
}
