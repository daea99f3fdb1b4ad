/*
 * Damages any Entity in its trigger, then plays its effect, its sound and an optional animation.
 * Hits come at most once per triggerDelay, and with destroyOnHit the trap object is removed.
 */
using UnityEngine;

namespace NsMap {
	public class BasicTrap : MonoBehaviour {
		
		public GameObject effect;
		public SoundPrefab sound;
		public float damage;
		public bool destroyOnHit;

		public float triggerDelay;
		private Timer triggerTimer;

		public string animationToPlay;
		public float animationSpeed = 3;
		
		void Awake() {
			triggerTimer = new Timer(triggerDelay);
		}
		
		void OnTriggerStay(Collider col) {
			
			// One timer serves every collider in the trigger, so the delay is not tracked per
			// entity.
			if (!triggerTimer.Check) return;
			
			Entity hitEnt = col.GetComponent<Entity>();
			
			if(hitEnt) {

				hitEnt.TakeDamage(new Hit(damage, null, hitEnt, enAttackType.reaction, null));
				
				if(destroyOnHit) {
					// Destroy is deferred to the end of the frame, so the effect, sound and
					// animation below still run.
					Destroy(gameObject);
				}

				Effect.Create(effect, hitEnt.pos, 0, true);

				SoundManager.PlayASound(sound, hitEnt.pos, false);
				
				Animation anim = GetComponentInChildren<Animation>();
				if (anim && anim[animationToPlay] != null) {
					anim[animationToPlay].speed = animationSpeed;
					anim.Play(animationToPlay);
				}
			}
		}
	}
}
