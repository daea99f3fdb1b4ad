/*
 * Usable item that can optionally stack, starting at one stack with a maximum of nine by default.
 * Use applies every attached AbilityEffect to the owner, then spends a stack, removing the item
 * from the inventory on its last.
 */
using UnityEngine;

using NsGear;
using NsBuff;

namespace NsGear {
public class ConsumableItem : Item {
	
	//usable item stuffs
	public bool canStack;
	[HideInInspector] public int stacks;
	public int stackMax;
	
	public bool isHealthPotion;
	
	public ConsumableItem () {
		stacks = 1;
		stackMax = 9;
	}
	
	public bool stackCanBeAdded {
		get {
			return canStack && stacks < stackMax;
		}
	}
		
	public override void Use () {
		base.Use ();
		
		AbilityEffect[] effects = GetComponents<AbilityEffect>();
		foreach (AbilityEffect effect in effects) {
			effect.DoEffect(owner);
		}

		if (stacks == 1) {
			this.RemoveFromInventory();
			Destroy(go);
		}
		else
			stacks--;
	}
}
}
