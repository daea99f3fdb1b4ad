/*
 * Moves a projectile straight ahead until its life runs out or a short ray ahead meets a wall
 * tile. It then turns back and steers each frame toward a return point, and is removed when it
 * gets close to that point or when its longer return life expires. The turn clears the base
 * class's hit list, so targets can be hit again on the way back.
 */
using UnityEngine;

namespace NsSkill{
	public class BoomerangProjectile : Projectile {
		private bool boomeranged=false;
		public Transform returnTransform;
		private Vector3 returnPoint;
		
		protected override void Update () {
			if (!GameC.paused && flying) {
				transform.Translate(Vector3.forward*Time.deltaTime*projectileSpeed);
				life-=Time.deltaTime;
				if(!boomeranged){
					if(life<0){
						StartBoomerangReturn();
					}
				}
				else{
					// If the return transform is null, the projectile keeps heading for the last
					// point stored here.
					if(returnTransform!=null){
						returnPoint=returnTransform.position;
					}
					Vector3 toTarget=returnPoint-transform.position;
					transform.rotation=Quaternion.LookRotation(toTarget);
					// Within 0.3 units counts as arrival. The life check removes a projectile that
					// cannot reach the point in time.
					if(life<0 || toTarget.magnitude<0.3f){
						Remove();
					}
				}
				RaycastHit hit;
				if(Physics.Raycast(transform.position, transform.forward, out hit, 0.2f) && hit.transform.tag=="WallTile" && boomeranged==false){
					StartBoomerangReturn();
				}
			}
		}
		
		void OnTriggerStay(Collider other){
			if(flying && owningSkill.TagIsHittable(other.tag)){
				DamageableObject target=other.GetComponent<DamageableObject>();
				if(!target) return;
				if(!targetsHit.Contains(target)){
					targetsHit.Add(target);
					bool hitSuccess=owningSkill.ProjectileHit(target, this);
					if(hitSuccess && !penetrating){
						Remove ();
					}
				}
			}
		}
		
		private void StartBoomerangReturn(){
			boomeranged=true;
			SetLife();
			// Return life is four times the outward life: range 10 at speed 5 gives 2 s out and 8
			// s back.
			life*=4f;
			targetsHit.Clear();
		}
		
		private void Remove(){
			flying=false;
			if(GetComponent<Collider>()!=null){
				GetComponent<Collider>().enabled=false;
			}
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
	}
}
