/*
 * Tags the Skill on the same object with armor and weapon types and a backup flag; Awake logs an
 * error if there is no Skill.
 */
namespace NsGear {
	using UnityEngine;
	using NsSkill;

	public class ComboSkillHelper : MonoBehaviour {
		public Armor.enArmorType armorType;
		public Weapon.enWeaponType weaponType;
		
		public bool isBackUp;
		
		[HideInInspector]
		public Skill skill;
		
		void Awake () {
			skill = GetComponent<Skill>();
			if (!skill) Debug.LogError("Combo skill missing!!");
		}
		
	}
}
