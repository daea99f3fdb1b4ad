/*
 * Per-entity equipment and inventory: typed fields track the gear in each slot, equippedGear lists
 * what is worn, and inventoryItems holds carried items under a hidden Inventory child. EquipGear
 * updates the typed field, unequips the old gear of that slot back into the inventory, equips the
 * new gear and rebuilds the seven-entry skill list that it copies into the owner's skillManager.
 * Dropping and consuming pick items from these lists, and additions and equips refresh the
 * inventory display when the owner is a Player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

using NsSkill;
using NsMap;

namespace NsGear {
public class GearManager : MonoBehaviour {
	
	protected Entity owner;
	
	public Weapon					equippedWeapon;
	public Armor					equippedArmor;
	public Trinket					equippedTrinket;
	public ShrineGear				equippedShrine;
	public Boots					equippedBoots;
	public Helmet					equippedHelmet;
	
	public Gear						equippedShield;
	
	public List<Gear> 				equippedGear;
	public List<Item>				inventoryItems;
	
	public Skill[] skillList;
	/// <summary>
	/// This is the weapon that SwitchWeapon swaps back in; UnEquipGear fills it only when it is
	/// empty.
	/// </summary>
	public Weapon					inactiveWeapon;
	
	public Transform inventoryParent;
	
	void Awake () {
		owner = GetComponent<Entity>();
		
		skillList = new Skill[7];
		equippedGear = new List<Gear> ();
		inventoryItems = new List<Item> ();
		
		// Inventory items are parented here, so they follow the owner.
		inventoryParent = new GameObject("Inventory").transform;
		inventoryParent.parent = owner.transform;
	}
	
	public void AddToInventory (Item item) {
		//Concede if it's a consumable which is stackable
		ConsumableItem ci = item as ConsumableItem;
		// A stackable consumable whose name matches an inventory item with room adds one stack to
		// that item and is destroyed; otherwise it is stored as a separate entry.
		if (ci && ci.canStack) {
			//See if stack space is available
			ConsumableItem similarItem = inventoryItems.Find(i => i.name == ci.name) as ConsumableItem;
			if (similarItem && similarItem.stackCanBeAdded) {
				similarItem.stacks ++;
				
				Destroy (item.gameObject);
				return;
			}
		}
		
		item.transform.parent = inventoryParent;
		// Stored items sit 100 units above the owner with their renderers off.
		item.transform.localPosition = Vector3.up*100f; //Move it out of the way
		
		item.owner = owner;
		item.gearStatus = Item.enGearStatus.inInventory;
		inventoryItems.Add (item);
		
		item.EnableRenderers(false);
		
		RefreshOwnerInventory();
	}
	
	public void RemoveFromInventory (Item item) {
		inventoryItems.Remove(item);
	}
	
	public Item[] AllGear () {
		return equippedGear.ToArray().Concat<Item>(inventoryItems).ToArray();
	}
	
	public bool HaveItemIDAlready (int id) {
		// Searches equipped and inventory items alike; an ID of 0 never counts as already held.
		return AllGear().Select (g => g.itemID).Contains (id) && id!=0;
	}
	
	public Gear EquippedGearBySlot(enGearSlot slot) {
		foreach (Gear g in equippedGear) {
			if (g.gearSlot == slot) return g;
		}
		
		return null;
	}
	
	public void EquipGear (Gear gearToEquip) {
		// By C# precedence this reads as ground || (inInventory && owned by this owner), so
		// equipped gear, items in containers and items in other owners' inventories are ignored.
		if (gearToEquip.gearStatus == Item.enGearStatus.ground || gearToEquip.gearStatus == Item.enGearStatus.inInventory && gearToEquip.owner == owner) {
			//nice if clause
			if(gearToEquip is Weapon) equippedWeapon = (Weapon)gearToEquip;
			else if (gearToEquip is Armor) equippedArmor = (Armor)gearToEquip;
			else if (gearToEquip is Trinket) equippedTrinket = (Trinket)gearToEquip;
			else if (gearToEquip is ShrineGear) equippedShrine = (ShrineGear)gearToEquip;
			else if (gearToEquip is Boots) equippedBoots = (Boots)gearToEquip;
			else if (gearToEquip is Helmet) equippedHelmet = (Helmet)gearToEquip;
			
			else if (gearToEquip.gearSlot == enGearSlot.shield) equippedShield = gearToEquip;
			
			// The old gear of the slot is unequipped into the inventory, and the new gear is then
			// taken out of the inventory in case it came from there.
			UnEquipGear(gearToEquip.gearSlot);
			RemoveFromInventory(gearToEquip);
			
			equippedGear.Add (gearToEquip);
			gearToEquip.Equip (owner);
			
			// Skills are rebuilt after Equip so that the new gear's skill is linked, and its
			// cooldown is then triggered.
			SetSkills();
			
			if (gearToEquip.skill) gearToEquip.skill.TriggerCoolDown(-1f, false);
			RefreshOwnerInventory();
		}
	}
	
	public void SwitchWeapon () {
		// EquipGear moves the current weapon into the inventory but leaves inactiveWeapon alone
		// because it is already set, so the old weapon is stored here afterwards and the two
		// weapons swap.
		if (inactiveWeapon && inactiveWeapon.owner == owner && inactiveWeapon.gearStatus == Item.enGearStatus.inInventory) {
			Weapon  old = equippedWeapon;
			EquipGear(inactiveWeapon);
			
			inactiveWeapon = old;
		}
	}
	
	public void UnEquipGear (enGearSlot slot) {
		// At most one gear is unequipped; breaking right after Remove stops the enumeration from
		// continuing over the modified list, which would throw.
		foreach (Gear g in equippedGear.Where(g => g != null)) {
			if (g.gearSlot == slot) {
				g.UnEquip();
				equippedGear.Remove (g);
				
				if (g is Weapon && !inactiveWeapon)
					inactiveWeapon = g as Weapon;
				
				break;
			}
		}
	}
	
	public void DropAllDroppableGear () {
		if (equippedWeapon) equippedWeapon.Drop();
		if (equippedArmor) 	equippedArmor.Drop();
		if (equippedTrinket)equippedTrinket.Drop();
	}
	
	public void DropRandomItem () {
		//random item selection
		IEnumerable<Item> gear = 
			equippedGear.Where (g => g.droppable && g.gearSlot != enGearSlot.shield).Select(g => (Item)g)
				.Concat (inventoryItems);
		
		if (gear.Count() > 0) {
			// Each item gets a random score, plus 1 if it is enchanted gear, and the highest
			// scorer is chosen; for example, enchanted gear rolling 0.2 scores 1.2 and beats plain
			// gear rolling 0.9.
			IEnumerable<Item> shuffledList = gear.Select(i => new KeyValuePair<Item,Gear>(i, i as Gear)).OrderByDescending(a => Random.value + (a.Value != null && a.Value.isEnchanted ? 1:0)).Select(a => a.Key);
			
			Item itemToDrop = shuffledList.First();
			
			// Gear with a non-zero ID that the player does not find useful is not dropped; as with
			// an empty pool, control falls through to a 5% chance of spawning a health potion
			// instead.
			bool destroyIt = itemToDrop is Gear && itemToDrop.itemID != 0 && !Player.inst.ItemIsUseful(itemToDrop);
		
			if (!destroyIt) {
				itemToDrop.Drop ();
				return;
			}
		}
		
		if (Random.value < 0.05f)
			EInstantiation.Instantiate (DefaultStuff.inst.healthPotionPrefab, owner.pos, Quaternion.identity);
	}
	
	public void DropRandomItemFromInventory () {
		if (inventoryItems.Count() > 0) {
			Item itemToDrop = inventoryItems.ElementAt (ERandom.RandInt(inventoryItems.Count()));
			itemToDrop.Drop ();
		}
	}
	
	public void UseConsumable () {
		// The first consumable in inventory order is used.
		var consumableItems = inventoryItems.Where (i => i is ConsumableItem).Select (i => i as ConsumableItem);
		
		if (consumableItems.Count() > 0)
			consumableItems.First().Use ();
	}
	
	public void SetSkills () {
		// Slot layout: 0 weapon, 1 secondary or combo skill, 2 trinket, 3 armor, 4 shrine, 5
		// boots, 6 shield.
		skillList[0] = SkillFromGear(equippedWeapon);
		// A previous combo skill, recognised by its ComboSkillHelper, is destroyed before slot 1
		// is refilled.
		if (skillList[1] != null && skillList[1].GetComponent<ComboSkillHelper>()) Destroy(skillList[1].gameObject);
		// Non-enemies, and enemies flagged getsComboSkill, use the weapon's secondary skill and
		// fall back to a combo skill.
		if (!(owner is Enemy) || (owner as Enemy).enemyVars.getsComboSkill) {
            if (equippedWeapon && equippedWeapon.secondarySkill)
                skillList[1] = equippedWeapon.secondarySkill;
            else
                skillList[1] = GetComboSkill();
		}
		skillList[2] = SkillFromGear(equippedTrinket);
		skillList[3] = SkillFromGear(equippedArmor);
		skillList[4] = SkillFromGear(equippedShrine);
		skillList[5] = SkillFromGear(equippedBoots);
		skillList[6] = SkillFromGear(equippedShield);
		
		for (int i = 0; i < 7; i ++) {
			if (!skillList[i]) {
				// An empty slot clears the owner's skillManager entry, except for ShaperPlayer
				// owners, whose entry is kept.
				if (!(owner is ShaperPlayer)) owner.skillManager.skillList[i] = null;
			} else {
				owner.skillManager.skillList[i] = skillList[i];
				
				skillList[i].owner = owner;
			}
		}
		
		owner.RefreshGUI();
	}
	
	private Skill SkillFromGear (Gear g) {
		if (g && g.skill) return g.skill;
		
		return null;
	}
	
	public Skill GetComboSkill () {
		if (equippedWeapon) {
			// For Player owners the combo skill is parented to the owner, has its cooldown
			// triggered, is linked to the weapon and is kept across scenes; other owners get it
			// unchanged. The result is null when no weapon is equipped.
			Skill s = ComboSkillM.GetComboSkill(equippedWeapon.gearType, Armor.enArmorType.light);
			
			if (owner is Player && s != null) {
				s.transform.parent = owner.transform;
				s.TriggerCoolDown(-1f, false);
				s.gear = equippedWeapon;
				
				DontDestroyOnLoad(s.gameObject);
			}
			
			return s;
		}
		
		return null;
	}
	
	private void RefreshOwnerInventory () {
		Player playerOwner = owner as Player;
		if (playerOwner) {
			playerOwner.RefreshInventory();
		}
	}
}
}
