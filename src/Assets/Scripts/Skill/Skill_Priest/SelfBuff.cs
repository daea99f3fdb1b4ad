/*
 * Base self-targeted skill. It applies `selfBuffVars` to the owner and runs the first hit on it,
 * with defaults of a 5 second cooldown, power 2, mana cost 3 and a 3 second buff.
 */
using UnityEngine;

namespace NsSkill
{
    public class SelfBuff : Skill
    {
        public BuffVars selfBuffVars;

        public SelfBuff()
        {
            skillName = "Self buff";
            baseCoolDown = 5f;
            power = 2f;
            manaCost = 3f;

            enemyVars.priority = 5f;

            canCastOutsideRange = true;

            selfBuffVars.buffDuration = 3f;

            launchTransform = enAttach.origin;
        }

        protected override void Awake()
        {
            base.Awake();
            // Set again after `base.Awake` so the flag holds once the base has run.
            canCastOutsideRange = true;
        }

        public override void SkillEffect()
        {
            AddSelfBuff(selfBuffVars);
            FirstHit(owner);
        }
    }
}
