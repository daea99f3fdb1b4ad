using UnityEngine;
using NsSkill;

//A structure containing damage and a unit that is the attacker, along with the target damageable object
public struct Hit {

	///Attacker
	public Entity attacker;
    public Skill skill;

    //Raw Damage
	public float damage;
    public enAttackType attackType;

    //Target
    public DamageableObject target;

    //Constructor
	public Hit(float Damage, Entity Attacker, DamageableObject Target, enAttackType AttackType, NsSkill.Skill Skill = null) {
		damage = Damage;
		attackType = AttackType;
		attacker = Attacker;
		target = Target;
        skill = Skill;
	}
}
