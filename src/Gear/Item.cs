/*
 * Base of every pickup: it tracks the owner, the ground, equipped or inventory status, worth and
 * display text, and shows ground particles while lying free. It moves itself between the ground
 * and a GearManager's inventory. Interact picks it up only while it lies on the ground, Drop puts
 * it back at the owner's feet, and Sell charges the buyer and hands over the item or a copy of it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

using NsMap;
using NsModel;
using NsSkill;

namespace NsGear {
//any item the player can pick up with some cool desc text etc
public class Item : InteractableObject, IHasID {
	
	public enum enGearStatus {ground, equipped, inContainer, inInventory}
	
	[HideInInspector] public Entity		owner;
	
	public string itemName = "An Item";
	public string descriptionText;
	public string fluffText;
	
	public Texture2D		icon;
	
	private Sprite _iconAsSprite;
	/// <summary>
	/// The sprite is built from icon on first read and cached; it is null while icon is null.
	/// </summary>
	public Sprite iconAsSprite {
		get {
			if (icon == null) return null;
			if (_iconAsSprite == null)
				_iconAsSprite = TextureUtility.SpriteFromTexture(icon);
			
			return _iconAsSprite;
		}
	}
	
	public float	rarity;
	
	public float	worth = 5f;
	
	public enGearSlot 		gearSlot;
	public enGearStatus		gearStatus;
	public bool droppable = true;
	
	[HideInInspector] protected ParticleSystem groundParticles;
	
	public int itemID;
	public int ID {
		get {
			return itemID;
		}
		set {
			itemID = value;
		}
	}
	
	protected override void Awake () {
		base.Awake();
		SetupParticlesAndStuff();
	}
	
	protected virtual void SetupParticlesAndStuff () {
		// Any existing GroundParticles child is replaced by a fresh default one that emits only
		// while the item is on the ground.
		Transform ep = transform.Find("GroundParticles");
		if (ep) Destroy (ep.gameObject);
		
		groundParticles = Instantiate(DefaultStuff.inst.prefabs.groundParticlesObj).GetComponent<ParticleSystem>();
		groundParticles.transform.SetParent(this.transform);
		groundParticles.transform.localPosition = Vector3.zero;
		groundParticles.enableEmission = (gearStatus == enGearStatus.ground);
		
		if (!icon) icon = DefaultStuff.inst.itemIcon;
	}
	
	public virtual void Use () {
		
	}
	
	public virtual void PickUp (Entity user) {
		user.gearManager.AddToInventory (this);
		EnableGroundParticles(false);
	}
	
	public virtual void Drop () {
		//Drop to where we are first
		if (owner) {
			transform.position = owner.pos;
			owner.gearManager.RemoveFromInventory (this);
		}
		
		// onUnitSphere offsets the item by exactly 0.7 in a random direction before its height is
		// reset.
		transform.position += Random.onUnitSphere*0.7f;
		
		owner = null;
		gearStatus = enGearStatus.ground;
		
		transform.parent = null;
		
		transform.rotation = Quaternion.identity;
		
		//move gear to ground level
		transform.Translate (Vector3.up*(-1f*transform.position.y + 0.2f), Space.World);
		
		EnableGroundParticles(true);
		EnableRenderers(true);
	}
	
	protected void RemoveFromInventory () {
		owner.gearManager.RemoveFromInventory(this);
	}
	
	protected virtual void EnableGroundParticles (bool enable) {
		if (groundParticles) {
			groundParticles.enableEmission = enable;
		}
	}
	
	public void EnableRenderers (bool enable) {
		foreach(MeshRenderer r in GetComponentsInChildren<MeshRenderer>()) {
			r.enabled = enable;
		}
		
		// Covers child MeshRenderers plus any Renderer on the object itself.
		if (GetComponent<Renderer>()) GetComponent<Renderer>().enabled = enable;
	}
	
	public virtual string fullName {
		get{
			return itemName;
		}
	}
	
	public virtual string description {
		get {
			return descriptionText + (fluffText != String.Empty ? "\n":String.Empty) + fluffText;
		}
	}
	
	public override void Interact (Entity user) {
		PickUp(user);
	}
	
	override public bool CanBeInteractedWith {
		get {
			return (gearStatus == enGearStatus.ground);
		}
	}
	
	override public string interactText {
		get {
			return string.Format("Gear: {0}\nSlot: {1}\n{2}", fullName, gearSlot.ToString(), pressInteractHotkeyText + "Pick Up");
		}
	}
	public void Sell (Entity buyer, Entity seller = null, bool equipInstantly = false, bool copy = true) {
		// Nothing happens if the buyer has less money than worth; with copy set, a clone is sold
		// and the original stays.
		if (buyer.loot.money < worth) return; //can't afford :(
		
		Item g;
		
		if (copy) g = Instantiate (this);
		else g= this;
			
		buyer.loot.money -= worth;
		
		if (seller) seller.loot.money += worth;
		
		// Interact runs PickUp, which puts the item into the buyer's inventory, and that lets
		// EquipGear accept it as owned inventory gear.
		g.Interact (buyer); //Give item
		
		if (equipInstantly && g is Gear)
			buyer.gearManager.EquipGear((Gear)g);
	}
	
	/// <summary>
	/// Both helpers instantiate a copy of the given prefab; null input does nothing.
	/// </summary>
	static public void CreateAndAddToInventory (Item i, Entity e) {
		if (i) {
			Instantiate (i).PickUp (e);
		}
	}
	
	static public void CreateAndEquip (Gear g, Entity e) {
		if (g) {
			e.gearManager.EquipGear(Instantiate (g));
		}
	}
}
}
