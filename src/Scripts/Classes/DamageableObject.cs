/*
 * Base for objects with health. Awake builds the health resource through the overridable
 * SetupHealth, TakeDamage lowers it and then runs DeathCheck, and Die turns off the Rigidbody's
 * collisions and gravity and stops its motion. Subclasses replace Die and PlaySound to change how
 * death and sounds behave.
 */
using UnityEngine;

public class DamageableObject : MonoBehaviour {
	
	public Resource health								{get; protected set; }
	public float maxHealth = 5f;
	public bool alive									{get; protected set;}
	public EntitySoundSet soundSet;
	public float healthRegenRate = 0;
	protected float deathTime;
    [HideInInspector]
    public bool playSpawnAnimation;
    protected float lastDamageTakenTime;
    public float timeSinceLastDamageTaken { get { return GameTime.time - lastDamageTakenTime; } }

	// Use this for initialization
	protected virtual void Awake () 
	{
		alive = true;
		SetupHealth();
        // Starts 10 seconds in the past, so the object does not read as freshly hit at spawn.
        lastDamageTakenTime = -10f;
	}
	protected virtual void SetupHealth()
	{
		health = new HealthResource(maxHealth); 
	}
	public virtual void TakeDamage(Hit hit)
	{
        lastDamageTakenTime = GameTime.time;
		// Negative damage heals through the same Add and lowers no cap; the time is stamped even
		// for zero or negative damage.
		health.Add(- hit.damage);
		if (hit.damage > 0)
		{
			PlaySound(EntitySoundSet.enSo.takedmg);
			if (takeDmgEffect)
				Effect.Create(takeDmgEffect, pos, 0f, true);
		}
		DeathCheck();
	}
	[SerializeField]
	protected GameObject takeDmgEffect;
	protected virtual void DeathCheck()
	{
		// The alive check makes Die run only once, however many hits follow.
		if (health <= 0	&& alive)
			Die();
	}
	protected virtual void Die()
	{
		alive = false;
		tag = "Dead";
		GetComponent<Rigidbody>().detectCollisions = false;
		GetComponent<Rigidbody>().useGravity = false;
		deathTime = GameTime.time;
		PlaySound(EntitySoundSet.enSo.death);
		// go is this same gameObject, so this is the Rigidbody used above.
		go.GetComponent<Rigidbody>().velocity = Vector3.zero;
		go.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
	public void ActivatePhysics(bool yes)
	{
		GetComponent<Rigidbody>().detectCollisions = yes;
		GetComponent<Rigidbody>().useGravity = yes;
		if (!yes)
		{
			go.GetComponent<Rigidbody>().velocity = Vector3.zero;
			go.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
	}
	
	public virtual void PlaySound (EntitySoundSet.enSo enSound)
	{
		// Without a sound set the call logs and returns; sound IDs with no case are ignored.
		if (soundSet == null){
			Debug.Log(name + " is missing a soundSet");
			return;
			}
		switch (enSound)
		{
		case EntitySoundSet.enSo.takedmg:
			SoundManager.PlayASound(soundSet.takeDmg, pos, false);	break;
		case EntitySoundSet.enSo.death:
			SoundManager.PlayASound(soundSet.death, pos, false);	break;
		case EntitySoundSet.enSo.aggro:
			SoundManager.PlayASound(soundSet.aggro, pos, false);	break;
		}
	}

	#region ACCESSORS

	public Vector3 pos
	{
        get {return transform.position;}
        set {transform.position = value;}
    }
    public Quaternion rot
    {
        get {return transform.rotation;}
        set {transform.rotation = value;}
    }
	public GameObject go
	{
        get {return gameObject;}
    }
	#endregion
}
