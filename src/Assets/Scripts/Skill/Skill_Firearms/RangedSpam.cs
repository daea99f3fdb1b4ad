/*
 * Fires a burst of projectiles as a ranged attack. When the skill takes effect it starts a
 * coroutine that shoots `amount` shots toward the target position, one every `delay` seconds. Each
 * shot is turned by a random yaw within plus or minus `angle` degrees. If the projectile prefab is
 * missing, it logs a warning instead of firing.
 */
using System.Collections;
using UnityEngine;

namespace NsSkill
{
    public class RangedSpam : RangedAttack
    {
        public float delay;
        public int amount;
        public float angle;

        public RangedSpam()
        {
            baseCastTime = 1f;
            effectTime = 1.2f;
            baseCoolDown = 3f;

            delay = 0.05f;
            amount = 10;
            angle = 15f;
        }

        public override void SkillEffect()
        {
            StartCoroutine(SpamProjectiles(amount, delay));
        }

        /// <summary>
        /// The default argument values are not used here, because `SkillEffect` passes the `amount`
        /// and `delay` fields.
        /// </summary>
        IEnumerator SpamProjectiles(int amount = 10, float delay = 0.1f)
        {
            Vector3 dir = targetPos - owner.pos;
            // Zeroing the vertical part keeps the shots level, so the spread only turns them
            // around the vertical axis.
            dir[1] = 0f;

            if (projectilePrefab != null)
            {
                for (int i = 0; i < amount; i++)
                {
                    // The launch point is read again for each shot, so later shots start from
                    // wherever the attach point has moved.
                    Vector3 launchPos = owner.GetAttach(launchTransform).position;

                    Vector3 euler = Quaternion.LookRotation(dir).eulerAngles;
                    // `Random.value` lies in 0 to 1, so the offset spans `-angle` to `+angle`;
                    // with `angle` 15 and a value of 0.25, it adds 7.5 degrees.
                    euler.y += (1f - 2f * Random.value) * angle;

                    PlaySound(SkillSoundSet.enSo.castFinish, this.owner.pos);
                    ShootTarget(launchPos, Quaternion.Euler(euler) * Vector3.forward);

                    yield return new WaitForSeconds(delay);
                }
            }
            else
            {
                Debug.LogWarning((this.owner.entityName + " is missing skill " + skillName + " projectileprefab!"));
            }
        }
    }
}
