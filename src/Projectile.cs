/*
 * Moves a projectile forward at a fixed speed each unpaused frame. It stops when its flight time
 * runs out, when a short ray ahead meets a wall tile, or when a hit succeeds and it is not
 * penetrating. LaunchProjectile instantiates the prefab and attaches this component or the
 * boomerang variant. It copies speed, range and tags from the skill, then calls SetLife. It also
 * adds a gravity-free rigidbody and a trigger capsule so that OnTriggerStay fires. A target is
 * passed to the skill's ProjectileHit only while it is not yet in targetsHit.
 */
using UnityEngine;
using System.Collections.Generic;
using NsSkill;

namespace NsSkill{
	public class Projectile : MonoBehaviour {
		protected float life;
		[HideInInspector] public float projectileSpeed;
		[HideInInspector] public float range;
		public bool penetrating;
		[HideInInspector] public Entity owner;
		[HideInInspector] public string hostileTag;
		[HideInInspector] public Skill owningSkill;
		protected bool flying;
		protected List<DamageableObject> targetsHit;

		private void Awake () {
			flying=true;
			targetsHit=new List<DamageableObject>();
		}
		
		public virtual void SetLife(){
			// Life is in seconds of flight: range 12 at speed 4 gives 3 s. Range and speed must be
			// set before this is called, as LaunchProjectile does.
			life=range/projectileSpeed;
		}
		
		protected virtual void Update () {
			if (!GameC.paused && flying) {
				transform.Translate(Vector3.forward*Time.deltaTime*projectileSpeed);
				life-=Time.deltaTime;
				if(life<0){
					Remove();
				}
				RaycastHit hit;
				if(Physics.Raycast(transform.position, transform.forward, out hit, 0.2f) && hit.transform.tag=="WallTile"){
					Remove ();
				}
			}
		}
		
		void OnTriggerStay(Collider other){
			if(flying && owningSkill.TagIsHittable(other.tag)){
				DamageableObject target=other.GetComponent<DamageableObject>();
				if(!target) return;
				// OnTriggerStay fires on every physics step while the objects overlap, so this
				// list stops the same target being hit repeatedly.
				if(!targetsHit.Contains(target)){
					targetsHit.Add(target);
					bool hitSuccess=owningSkill.ProjectileHit(target, this);
					if(hitSuccess && !penetrating){
						Remove ();
					}
				}
			}
		}
		
		private void Remove(){
			flying=false;
			if(GetComponent<Collider>()!=null){
				GetComponent<Collider>().enabled=false;
			}
			// Destruction waits for the longest particle start lifetime, at least 0.1 s, so
			// particles already emitted and the fading lights can finish first.
			float longestDelay=0.1f;
			foreach(MeshRenderer r in GetComponentsInChildren<MeshRenderer>()){
				r.enabled=false;
			}
			foreach(ParticleSystem p in GetComponentsInChildren<ParticleSystem>()){
				p.enableEmission=false;
				if(p.startLifetime>longestDelay){
					longestDelay=p.startLifetime;
				}
			}
			foreach(LightEffect l in transform.GetComponentsInChildren<LightEffect>()){
				l.FadeOut(longestDelay);
			}
			Destroy(gameObject, longestDelay);
		}
		
		public static Projectile LaunchProjectile(Skill Source, GameObject ProjectilePrefab, Vector3 LaunchPos, Quaternion Dir, float Speed, float Range, float Radius, bool MultiplySizeByRadius, bool Penetrating=false, bool Boomerang=false){
			GameObject projectileBody=Instantiate(ProjectilePrefab, LaunchPos, Dir);
			Projectile projectileO;
			if(Boomerang){
				BoomerangProjectile boomProj=projectileBody.AddComponentIfMissing<BoomerangProjectile>();
				try {
					boomProj.returnTransform=Source.owner.GetAttach(Source.launchTransform);
				} catch {
					boomProj.returnTransform=Source.transform;
				}
				projectileO=boomProj;
			}
			else{
				projectileO=projectileBody.AddComponentIfMissing<Projectile>();
			}
			projectileO.owningSkill=Source;
			projectileO.range=Range;
			projectileO.projectileSpeed=Speed;
			projectileO.penetrating=Penetrating;
			projectileO.hostileTag=Source.hostileTag;
			projectileO.SetLife();
			projectileO.owner=Source.owner;
			Rigidbody r=projectileO.gameObject.AddComponentIfMissing<Rigidbody>();
			r.useGravity=false;
			CapsuleCollider c=projectileO.gameObject.AddComponentIfMissing<CapsuleCollider>();
			c.height=10;
			c.isTrigger=true;
			// Scaling the whole object by Radius also scales the capsule, so its radius field is
			// set only in the other branch.
			if(MultiplySizeByRadius){
				projectileO.transform.localScale=Radius*Vector3.one;
			}
			else{
				c.radius=Radius;
			}
			return projectileO;
		}
	}
}
