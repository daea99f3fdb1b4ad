/*
 * Turns a delayed blast into a thrown grenade. The base effect schedules the explosion at
 * `targetPos` after `delayAfterEffectTime`. A grenade projectile is then launched from the
 * left-hand attach point toward the same position, passing the same delay.
 */
using UnityEngine;

namespace NsSkill
{
    public class GrenadeToss : DelayedBlast
    {
        public GameObject projectilePrefab;

        public GrenadeToss()
        {
            range = 10f;
            skillName = "Bomb Toss";

            castWhileMoving = false;

            baseCastTime = 0.7f;
            effectTime = 0.4f;
            baseCoolDown = 3f;
            delayAfterEffectTime = 1f;
            power = 3f;
            radius = 3f;

            animId = enAnimID.spell_notarget;
            launchTransform = enAttach.leftHand;
        }

        public override void SkillEffect()
        {
            base.SkillEffect();
            GrenadeProjectile.LaunchProjectile(this, projectilePrefab, owner.GetAttach(launchTransform).position, targetPos, delayAfterEffectTime);
        }
    }
}
