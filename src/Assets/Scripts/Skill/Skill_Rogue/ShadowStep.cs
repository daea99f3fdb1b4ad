/*
 * Teleports the owner instead of moving it over time. `SkillEffect` clamps the target to `range`
 * and pulls it back from the first wall on the way. It then optionally stretches a path effect
 * over the jump, sets the owner's position, shows particles and runs the first hit.
 */
using UnityEngine;

namespace NsSkill
{
    public class ShadowStep : MovementSkill
    {
        public GameObject pathEffect;

        public ShadowStep()
        {
            skillName = "Shadow step";
        }

        public override void SkillEffect()
        {
            base.SkillEffect();

            Vector3 lookVector = (targetPos - owner.pos).normalized;
            // A target 10 units away with `range` 4 is pulled in to 4 units along the same
            // direction.
            if (Vector3.Distance(targetPos, owner.pos) > range)
            {
                targetPos = owner.pos + lookVector * range;
            }

            RaycastHit raycastHit;
            // The ray starts one unit up, checks only the Wall layer, and reaches at most `range`.
            if (Physics.Raycast(owner.pos + Vector3.up, lookVector, out raycastHit, range, LayerMask.GetMask("Wall")))
            {
                // Landing 1.5 units short of the wall hit keeps the owner off the wall, and `y` is
                // reset to 0.
                targetPos = raycastHit.point - lookVector * 1.5f;
                targetPos.y = 0f;
            }

            if (pathEffect)
            {
                GameObject beam = Effect.Create(pathEffect, owner.pos + Vector3.up, 0f, true);
                beam.transform.rotation = Quaternion.LookRotation(lookVector);
                // The z scale is set to the final jump length, measured after both clamps.
                beam.transform.localScale = new Vector3(1f, 1f, Vector3.Distance(targetPos, owner.pos));
            }

            owner.transform.position = targetPos;

            Effect.Create(effectParticles, owner.GetAttach(launchTransform), false, true);

            FirstHit(owner);
        }

        public override string DescriptionMiddlePart()
        {
            string text = string.Empty;
            text += "\nTeleport a short distance forward.";

            return text;
        }
    }
}
