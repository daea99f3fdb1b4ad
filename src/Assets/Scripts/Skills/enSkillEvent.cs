/*
 * The four skill moments a PassiveSkillTrigger's triggeringEvent can name.
 */
namespace NsSkill
{
	public enum enSkillEvent { startCast, skillEffect, hit, endCast }
}
