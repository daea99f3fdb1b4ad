/*
 * A killable, stationary Entity: each unpaused frame it checks for death, runs its actions and
 * damps its Rigidbody; on death it plays an effect, drops a random item and can hide its meshes.
 */
using UnityEngine;

public class DestroyableObject : Entity
{
	public bool disableMeshOnDeath;
	public GameObject deathEffect;
	
	public DestroyableObject()
	{
		entityName = "Chest Full of Loot";
		maxHealth = 8;	
	}
	
	protected override void Start()
	{
		base.Start();
		InitializeGear();
	}
	
	protected override void Update()
	{
		if (GameC.paused) return;
		DeathCheck();
		Actions();
		if (GetComponent<Rigidbody>()){
			// Cancels all spin and cuts speed by a tenth every frame, so hits never send it
			// rolling.
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().velocity *= 0.9f;
		}
	}
	
	protected override void Die()
	{
		base.Die();
		Effect.Create(deathEffect, pos, 0, true);
		
		gearManager.DropRandomItem();
		
		if (disableMeshOnDeath){
			foreach(MeshRenderer mr in GetComponentsInChildren<MeshRenderer>()){
				mr.enabled = false;
			}
		}
	}
}
