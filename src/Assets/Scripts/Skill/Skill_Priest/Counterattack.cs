/*
 * Self-buff skill whose effect adds a counterattack buff to the owner for the buff duration,
 * carrying `modifiedPower` and `stunDuration`.
 */
using UnityEngine;

namespace NsSkill
{
    public class Counterattack : SelfBuff
    {
        public float stunDuration;

        public Counterattack()
        {
            skillName = "Counterattack";
        }

        public override string DescriptionMiddlePart()
        {
            string text = base.DescriptionMiddlePart();
            // The format slots are ordered power 0, duration 1, stun 2, so the text shows duration
            // before damage.
            text += string.Format("\nBlock next hit within {1} seconds, damaging the attacker for {0} and stunning it for {2} seconds",
                power, selfBuffVars.buffDuration, stunDuration);

            return text;
        }

        public override void SkillEffect()
        {
            // Neither `selfBuffVars` nor the first hit are applied here, only this buff.
            owner.buffManager.AddBuff(new CounterattackBuff(owner, 10f, selfBuffVars.buffDuration, modifiedPower, true, stunDuration, null, null), true);
        }
    }
}
