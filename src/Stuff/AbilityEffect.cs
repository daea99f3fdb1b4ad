/*
 * Base for effects that ConsumableItem.Use applies to the item's owner.
 */
using UnityEngine;

using NsGear;
using NsSkill;
using NsAI;

public abstract class AbilityEffect : MonoBehaviour {
	
	public SoundPrefab effectSound;
	
	public abstract void DoEffect (Entity target);
}
