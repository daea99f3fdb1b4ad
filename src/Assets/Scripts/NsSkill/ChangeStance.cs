/*
 * Stance-switching skill that needs no target and can be cast beyond its range. The effect spawns
 * particles at the owner's launch attach point, calls SetStance (so the owner must be a
 * ShaperPlayer, or the cast throws) and refreshes the GUI.
 */
using UnityEngine;

namespace NsSkill
{
    public class ChangeStance : Skill
    {
        public int stanceIndex;

        protected override void Awake()
        {
            base.Awake();
            requiresTarget = false;
            canCastOutsideRange = true;
        }
        public override void SkillEffect()
        {
            Effect.Create(effectParticles, owner.GetAttach(launchTransform), true);
            ((ShaperPlayer)owner).SetStance(stanceIndex);
            owner.RefreshGUI();
        }
        public override string DescriptionMiddlePart()
        {
            string str = string.Empty;
            str += "\nChanges the Shaper's stance.";
            return str;
        }
    }

}
