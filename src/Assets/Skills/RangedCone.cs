/*
 * RangedAttack with slower cast, effect and cooldown times; the spread itself still comes from the
 * inherited coneVars.
 */
using UnityEngine;

namespace NsSkill
{
    public class RangedCone : RangedAttack
    {
        #region Constructor
        public RangedCone()
        {
            baseCastTime = 1.2f;
            effectTime = 0.9f;
            baseCoolDown = 3f;
        }
        #endregion
    }
}
