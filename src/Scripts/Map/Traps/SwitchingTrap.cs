/*
 * Damages Entities in its trigger only while it is switched on, limited by triggerDelay. Activate
 * sets that state and turns emission on or off for every particle system under particleObj.
 * SwitchingTrapSystem calls Activate on the traps under its sets.
 */
using UnityEngine;

namespace NsMap {
	public class SwitchingTrap : MonoBehaviour {
		
		public GameObject effect;
		public SoundPrefab sound;
		public float damage;
		public bool destroyOnHit;
		
		public float triggerDelay;
		private Timer triggerTimer;

		public float startDelay;
		
		public float onTime;
		public float offTime;
		
		public GameObject particleObj;
		
		private bool on;

		public string animationToPlay;
		
		void Awake() {
			triggerTimer = new Timer(triggerDelay);
			// The trap starts off and deals no damage until Activate(true) is called.
			on = false;
		}
		
		public void Activate(bool yes) {
			
			on = yes;
			
			if(particleObj) {
				foreach(ParticleSystem ps in particleObj.GetComponentsInChildren<ParticleSystem>()) {
					ps.enableEmission = on;
				}
			}
		}
		
		void OnTriggerStay(Collider col) {
			
			if(!on || !triggerTimer.Check) return;
			
			Entity hitEnt = col.GetComponent<Entity>();
			
			if(hitEnt) {
				
				// Hits are tagged as trap attacks, while BasicTrap tags its hits as reactions.
				hitEnt.TakeDamage(new Hit(damage, null, hitEnt, enAttackType.trap, null));
				
				if(destroyOnHit) {
					// The destroy is deferred, so the effect, sound and animation below still
					// play.
					Destroy(this.gameObject);
				}

				Effect.Create(effect, hitEnt.pos, 0, true);

				SoundManager.PlayASound(sound, hitEnt.pos, false);
				
				Animation anim = GetComponentInChildren<Animation>();
				if (anim && anim[animationToPlay] != null) {
					// The animation plays at three times its normal speed.
					anim[animationToPlay].speed = 3;
					anim.Play(animationToPlay);
				}
				
			}
		}
	}
}
