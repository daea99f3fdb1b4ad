/*
 * Equippable item that turns its inspector modifiers into a passive buff, owns an optional skill,
 * enchant children and GearHelper parts, and moves them between an owner and the ground.
 * Item.Awake calls the overridden SetupParticlesAndStuff, which links the GearHelpers and trail
 * particles. Gear.Awake then builds the buff, finds the skill and derives the slot from the
 * runtime type, and Start instantiates enchants, which raises worth. GearManager drives Equip and
 * UnEquip: Equip sets the owner first because the buff, attach and renderer steps all read it, and
 * UnEquip reverses those steps before handing the gear back to the owner's inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random= UnityEngine.Random;

using NsSkill;
using NsModel;

namespace NsGear {

public class Gear : Item {
	
	public BuffModifiers modifiers;
	
	[HideInInspector] public Transform				effectAttach;
	public enAttach attachPoint;
	
	[HideInInspector] public Skill skill;
	[HideInInspector] public List<Buff> activeBuffs;
	public Buff[] buffsFromThisGear;
	
	[HideInInspector] private ParticleSystem	castingParticles;
	
	private GearHelper[]	gearHelpers;
	
	public SkillSoundSet skillSoundSet;
	
	public Enchant[] enchantPrefabs;
	[HideInInspector] public Enchant[] enchants;
	[HideInInspector] public bool isEnchanted;
	
	protected string _fullName = String.Empty;
	protected string _description = String.Empty;
	
	/// <summary>
	/// base.Awake must come first, because it runs the overridden SetupParticlesAndStuff, which
	/// fills the gearHelpers that Equip, UnEquip and Drop iterate.
	/// </summary>
	protected override void Awake () {
		base.Awake();
		
		List<Buff> buffs = new List<Buff> ();
		
		//create the buff that comes from this gear
		buffs.Add(new GenericModifierBuff(modifiers));
		
		// The same buff objects are passed to AddBuff on equip and to RemoveBuff on unequip, so
		// the instance removed is the one that was added.
		buffsFromThisGear = buffs.ToArray();
		
		SetSkill();
		
		// Gear survives scene loads, and OnLevelWasLoaded then destroys whatever the player does
		// not own.
		DontDestroyOnLoad (gameObject);
		
		// Instances of the listed types get their slot from their type; any other Gear keeps the
		// gearSlot set in the inspector, which is how GearManager recognises shield gear.
		if (this is Weapon) {
			gearSlot = enGearSlot.weapon;
		} else if (this is Armor) {
			gearSlot = enGearSlot.armor;
		} else if (this is Trinket) {
			gearSlot = enGearSlot.trinket;
		} else if (this is ShrineGear) {
			gearSlot = enGearSlot.shrine;
		} else if (this is Boots) {
			gearSlot = enGearSlot.boots;
		} else if (this is Helmet) {
			gearSlot = enGearSlot.head;
		}
	}
	
	protected void Start () {
		List<Enchant> enchs = new List<Enchant> ();
			
		// Null prefab entries are filtered out. Each enchant becomes a child at the gear's origin,
		// is initialised with this gear and adds its enchantPower to worth; for example, a base
		// worth of 5 with enchants of power 3 and 4 gives 12.
		foreach (Enchant prefab in enchantPrefabs.Where(p => p)) {
			if (!prefab) {
				Debug.Log ("Enchant for a " + itemName + " was null?!?");
				break;
			}
			
			Enchant enc = Instantiate (prefab);
			enc.transform.parent = transform;
			enc.transform.localPosition = Vector3.zero;
			
			enc.Init(this);
			
			enchs.Add(enc);
			
			isEnchanted = true;
			
			worth += enc.enchantPower;
		}
		
		enchants = enchs.ToArray();
		
		// Enchanted gear gets a distinct ground-particle colour.
		if (enchants.Length > 0) {
			isEnchanted = true;
			groundParticles.startColor = new Color(0.16470589f,1f,0.76862746f, 0.4509804f);
		}
	}
	
	protected override void SetupParticlesAndStuff () {
		base.SetupParticlesAndStuff ();
		
		// The TrailParticles child is optional. When it is absent, Find yields null and the
		// resulting exception is swallowed, which leaves castingParticles null;
		// EnableCastingParticles and CreateTrailParticles both check for that.
		try {
			castingParticles = transform.Find("TrailParticles").GetComponent<ParticleSystem>();
			castingParticles.enableEmission = false;
		} catch { /* no trail part */}
		
		gearHelpers = transform.GetComponentsInChildren<GearHelper>();
		
		for (int i = 0; i < gearHelpers.Length; i++) {
			gearHelpers[i].owningGear = this;
		}
		
		// Gear that still shows the generic item icon from Item setup is switched to the weapon
		// icon.
		if (icon == null || icon == DefaultStuff.inst.itemIcon) 
			icon = DefaultStuff.inst.weaponIcon;
	}
	
	/// <summary>
	/// The base version takes the Skill on the same object, if there is one, and points it back at
	/// this gear.
	/// </summary>
	protected virtual void SetSkill() {
		skill = GetComponent<Skill>();
		
		if (skill) skill.gear = this;
	}
	
	/// <summary>
	/// This runs on every gear kept alive by DontDestroyOnLoad.
	/// </summary>
	private void OnLevelWasLoaded() {
		//We may as well destroy gear not owned by the player on load
		if (owner != Player.inst || Application.loadedLevelName == "DefeatScreen") Destroy (gameObject);
	}
	
	/// <summary>
	/// Use always equips onto the player, whoever the current owner is; GearManager.EquipGear
	/// decides whether the gear's status allows it.
	/// </summary>
	public override void Use () {
		Player.inst.gearManager.EquipGear(this);
	}
	
	public virtual void Equip (Entity equipper) {
		
		// The owner is set first because the renderer check, SetBuffsFromThisGear and Attach all
		// read it.
		owner = equipper;
		
		//All of the gears renderers on, except for shield if is skinned and entity doesn't do that
		{
			// Renderers that carry SkinnedGear are left as they are when the owner's animHelp
			// disallows skinned parts; every other renderer is switched on.
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
				if (r.GetComponent<SkinnedGear>()) {
					if (!owner.animHelp.allowSkinnedGearParts) continue;
				}
				
				r.enabled = true;
			}
		}
		
		//All skinned bits of gear needs to know who is equipping them too
		SkinnedGear gearMod = GetComponent<SkinnedGear>();
		
		if (gearMod) 
			gearMod.ActivateOthers(equipper, false);
		
		// Every SkinnedGear in the hierarchy, including one on this object, is marked equipped and
		// activated for the equipper.
		SkinnedGear[] gearMods = GetComponentsInChildren<SkinnedGear>();
		
		if (gearMods.Length > 0) 
			for (int i = 0; i < gearMods.Length; i++) {
				gearMods[i].equipped = true;
				gearMods[i].Activate(equipper, true);
			}
		
		gearStatus = Item.enGearStatus.equipped;
		EnableGroundParticles(false);
		
		SetBuffsFromThisGear(true);
		
		// Attach parents the gear itself; GearHelper.OnEquip then moves each non-hidden helper
		// onto its own attach point on the equipper.
		Attach ();
		
		foreach (GearHelper g in gearHelpers) {
			g.OnEquip(equipper);
		}
		
		// Every Skill in the hierarchy, not only the primary skill, is given the owner and
		// activated.
		foreach (Skill s in GetComponentsInChildren<Skill>()) {
			s.owner = owner;
			s.Activate(true);
		}
	}
	
	/// <summary>
	/// This mirrors Equip in roughly reverse order while owner is still set. The gear stays in
	/// GearManager.equippedGear until the caller removes it, and the final AddToInventory call
	/// parents it under the inventory, hides its renderers and marks it inInventory.
	/// </summary>
	public virtual void UnEquip () {
		
		SetBuffsFromThisGear(false);
		
		// The primary skill is interrupted before all skills are deactivated.
		if (skill) skill.Interrupt();
		
		Skill[] skillList = GetComponentsInChildren<Skill>();
		if (skillList.Length > 0) 
		for (int i = 0; i < skillList.Length; i++) {
			skillList[i].Activate (false);
		}
		
		foreach (GearHelper g in gearHelpers) {
			g.OnUnEquip();
		}
		
		//All skinned bits of gear needs to know who is unequipping them too
		SkinnedGear gearMod = GetComponent<SkinnedGear>();
		if (gearMod) gearMod.ActivateOthers(owner, true);
		
		SkinnedGear[] gearMods = GetComponentsInChildren<SkinnedGear>();
		
		if (gearMods.Length > 0) 
			for (int i = 0; i < gearMods.Length; i++) {
				gearMods[i].equipped = false;
				gearMods[i].Activate(owner, false);
			}
		
		owner.gearManager.AddToInventory (this);
	}
	
	/// <summary>
	/// After Item.Drop detaches the gear, helpers that OnEquip moved onto the owner are pulled back
	/// under the gear at their original local pose.
	/// </summary>
	public override void Drop () {
		base.Drop ();
		
		foreach (GearHelper g in gearHelpers) {
			g.OnDrop(this);
		}
	}
	
	/// <summary>
	/// This does nothing when buffsFromThisGear is null, and it needs owner to be set.
	/// </summary>
	protected void SetBuffsFromThisGear (bool activate) {
		if (null != buffsFromThisGear) {
			foreach(Buff b in buffsFromThisGear) {
				if (activate)
					owner.buffManager.AddBuff (b);
				else
					owner.buffManager.RemoveBuff(b);
			}
		}
	}
	
	protected void Attach () {
		// The gear is parented to the transform the owner returns for attachPoint and zeroed onto
		// it.
		transform.parent = owner.GetAttach(attachPoint);
		
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
	
	protected virtual void EnableCastingParticles (bool enable) {
		if (castingParticles) {
		
		   castingParticles.enableEmission = enable;
			
		}
	}
	
	/// <summary>
	/// Returns an emitting clone of the trail child, placed as a sibling of the original at its
	/// pose, or null when there is no trail; the caller owns the clone.
	/// </summary>
	public GameObject CreateTrailParticles () {
		if (castingParticles) {
			Transform t = castingParticles.transform;
			
			GameObject particles = Instantiate (castingParticles.gameObject, t.position, t.rotation);
			
			if (particles.GetComponent<ParticleSystem>()) particles.GetComponent<ParticleSystem>().enableEmission = true;
			if (particles.GetComponent<TrailRenderer>()) particles.GetComponent<TrailRenderer>().enabled = true;
			
			particles.transform.parent = t.parent;
			
			particles.transform.position = t.position;
			particles.transform.rotation = t.rotation;
			
			return particles;
		}
		
		return null;
	}
	
	public override string fullName {
		get {
			// The name is built once and cached. Each enchant wraps the running name, adding a
			// space only beside a non-empty prefix or suffix; for example, "Sword" with prefix
			// "Fiery" gives "Fiery Sword", and a later enchant with suffix "of Ice" then gives
			// "Fiery Sword of Ice".
			if (_fullName == String.Empty) {
				string str = base.fullName;
				
				foreach (Enchant e in enchants) {
					str = e.prefix + (e.prefix == String.Empty ? String.Empty : " ") + str + (e.suffix == String.Empty ? String.Empty : " ") + e.suffix;
				}
				
				_fullName = str;
			}
			return _fullName;
		}
	}
	
	public override string description {

		get {
			// Cached like fullName: each enchant description goes on its own line, then comes the
			// base text, then a "Passive Buffs:" section that appears only when some buff
			// describes its modifiers.
			if (_description == String.Empty) {
				
				string str = String.Empty;
                foreach (Enchant e in enchants) {
                    str += e.description + "\n";
                }
                str += base.description;
				
				string skill = String.Empty;
				foreach (Buff b in buffsFromThisGear) {
					skill += b.ModifierDescription("\n");
				}
				if (skill != String.Empty) str += "\n\nPassive Buffs: " + skill;
				
				_description = str;
			}
			return _description;
		}
	}
}
}
