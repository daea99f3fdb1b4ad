/*
 * Blocks hits only on immune entities that are hostile to the attacker; friendly entities and
 * non-Entity objects can always be hit.
 */
using UnityEngine;

namespace NsSkill
{
	public static class SkillUtility
	{
		public static bool TargetCanBeHit(Entity attacker, DamageableObject target)
		{
			Entity tgt = target as Entity;
			if(tgt && tgt.buffManager.immunity && !attacker.TargetIsFriendly(tgt)) return false;
			return true;
		}
	}
}
