/*
 * Serializable record of an item's ID and, for gear, the IDs of its non-null enchant prefabs;
 * enchantIDs stays null for other items.
 */
using System;
using System.Linq;
using UnityEngine;

namespace NsGear {
[Serializable]
public class ItemData {
	
	public int gearID;
	public int[] enchantIDs;
	
	public ItemData () {
		gearID = 0;
	}
	
	public ItemData (Item i) {
		gearID = i.ID;
		
		Gear g = i as Gear;
		if (g) {
			enchantIDs = g.enchantPrefabs.Where(e => e != null).Select(e => e.ID).ToArray();
		}
	}
}
}
