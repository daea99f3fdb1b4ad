/*
 * Melee attack whose combo progress is the stack count of a SkillStacksBuff tied to this skill on
 * the owner's buffManager. FirstHit adds a stack. Each cast refreshes the buff and, mid-combo,
 * switches to that phase's animation. EndCast removes the buff after a finishing strike or a cast
 * that hit nothing. While the count is at least comboLength, damage is multiplied by
 * comboDamageMultiplier.
 */
using UnityEngine;

namespace NsSkill
{
    public class MeleeComboAttack : MeleeAttack
    {
        public int comboLength;
        public enAnimID[] animIdOnEachCast;
        public float comboWindow;
        public float comboDamageMultiplier;

        public GameObject comboParticles;
        public SoundPrefab comboFinishSound;

        public MeleeComboAttack()
        {
            comboLength = 3;
            comboWindow = 2f;
            comboDamageMultiplier = 2f;
        }

        public int currentComboPhase
        {
            get
            {
                Buff b = owner.buffManager.GetBuff<SkillStacksBuff>(this);

                if (b != null)
                    return b.stacks;

                return 0;
            }
        }

        public bool comboFinishing
        {
            get
            {
                return currentComboPhase >= comboLength;
            }
        }

        protected override void StartCast(Entity SkillTarget, Vector3 TargetPos)
        {
            base.StartCast(SkillTarget, TargetPos);

            if (currentComboPhase > 0)
            {
                // Clamped so phases past the array's end reuse its last animation.
                animIdOnThisCast = animIdOnEachCast[Mathf.Min(animIdOnEachCast.Length - 1, currentComboPhase)];
                Animate(false);
            }

            owner.buffManager.RefreshBuff<SkillStacksBuff>(this);
        }

        protected override void DoDamage(DamageableObject targetHit)
        {
            owner.DoDamage(targetHit, modifiedPower * (comboFinishing ? comboDamageMultiplier : 1), enAttackType.melee, this);
        }

        protected override void FirstHit(DamageableObject targetHit)
        {
            base.FirstHit(targetHit);

            // The count is read before adding. With comboLength 3, a count of 1 shows the ready
            // text, and 2 or more shows the strike text and plays the finish sound.
            int comboStacksBeforeHit = currentComboPhase;

            owner.buffManager.AddBuff(new SkillStacksBuff(owner, this, comboWindow, comboLength, comboParticles, launchTransform));

            if (comboStacksBeforeHit < comboLength - 1)
            {
                if (comboStacksBeforeHit == comboLength - 2)
                    FloatingText.NonDamageText("Combo ready...", owner.pos, 24, 0.4f, true, true, 2f);
            }
            else
            {
                FloatingText.NonDamageText("COMBO STRIKE!!!", owner.pos, 30, 0.4f, true, true, 2f);
                SoundManager.PlayASound(comboFinishSound, owner.GetAttach(launchTransform).position, false);
            }
        }

        /// <summary>
        /// Only extends a combo already running: with zero stacks it returns without adding, so it
        /// cannot start one.
        /// </summary>
        public void AddComboStack()
        {
            int comboStacksBeforeHit = currentComboPhase;

            if (comboStacksBeforeHit == 0) return;

            owner.buffManager.AddBuff(new SkillStacksBuff(owner, this, comboWindow, comboLength, comboParticles, launchTransform));

            if (comboStacksBeforeHit == comboLength - 2)
                FloatingText.NonDamageText("Combo ready...", owner.pos, 24, 0.4f, true, true, 2f);
        }

        protected override void EndCast(bool interrupted = false)
        {
            base.EndCast(interrupted);

            // A cast that hit no enemy breaks the chain, and a finishing cast resets it.
            if (comboFinishing || !atLeastOneEnemyHitOnThisCast)
            {
                owner.buffManager.RemoveBuff<SkillStacksBuff>(this);
            }
        }

        public override string DescriptionMiddlePart()
        {
            string s = base.DescriptionMiddlePart();
            s += string.Format(" Every {0}. succesful strike in a row deals {1}x damage.", comboLength, comboDamageMultiplier);

            return s;
        }
    }
}
