/*
 * Dies like any damageable object, then spawns a death effect and removes itself 0.2 s later, with
 * sounds muted.
 */
using UnityEngine;

public class DestroyableDebris : DamageableObject {
	[SerializeField]
	private GameObject deathEffect;
	protected override void Die()
	{
		base.Die();
		Destroy(gameObject, 0.2f);
		Effect.Create(deathEffect, transform, false, true);
	}
	public override void PlaySound (EntitySoundSet.enSo enSound)
	{}
}
