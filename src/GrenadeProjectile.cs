/*
 * Flies a grenade along a ballistic arc. LaunchProjectile sets a starting velocity from the launch
 * delay. Each unpaused frame, gravity is added to that velocity and the object moves in world
 * space. When its life ends or a short forward ray meets a wall tile, it stops, hides its meshes,
 * stops particle emission, fades its lights, and is destroyed after the longest particle start
 * lifetime.
 */
using UnityEngine;

namespace NsSkill{
	public class GrenadeProjectile : MonoBehaviour {
		public float life;
		[HideInInspector] public float projectileSpeed;
		[HideInInspector] public float range;
		[HideInInspector] public Entity owner;
		[HideInInspector] public string hostileTag;
		[HideInInspector] public Skill owningSkill;
		protected bool flying;
		public Vector3 velocity;
		
		private void Awake () {
			flying=true;
		}
		
		public void SetLife(){
			// LaunchProjectile does not call this; it sets life to the delay directly.
			life=range/projectileSpeed;
		}
		
		private void Update () {
			if (!GameC.paused && flying) {
				velocity+=Physics.gravity*Time.deltaTime;
				// Space.World is needed because velocity is a world-space vector, not one relative
				// to the grenade's facing.
				transform.Translate(velocity*Time.deltaTime, Space.World);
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
		
		public static GrenadeProjectile LaunchProjectile(Skill Source, GameObject ProjectilePrefab, Vector3 LaunchPos, Vector3 TargetPos, float Delay){
			GameObject projectileBody=Instantiate(ProjectilePrefab, LaunchPos, Quaternion.LookRotation(TargetPos-LaunchPos));
			GrenadeProjectile projectileO=projectileBody.AddComponentIfMissing<GrenadeProjectile>();
			projectileO.owningSkill=Source;
			projectileO.life=Delay;
			projectileO.owner=Source.owner;
			// The horizontal parts cover the launch-to-target offset in Delay seconds: an offset
			// of (6,0,3) with Delay 2 gives 3 and 1.5.
			Vector3 v=(TargetPos-LaunchPos)/Delay;
			// The vertical speed comes only from gravity, the delay and the launch height: with
			// gravity -9.81, Delay 2 and launch height 1, it is (19.62-1)/2 = 9.31.
			v.y=(0.5f*-Physics.gravity.y*Mathf.Pow(Delay, 2)-LaunchPos.y)/Delay;
			projectileO.velocity=v;
			return projectileO;
		}
	}
}
