using UnityEngine;

public class RestoreHealth : AbilityEffect {

	public GameObject 	useEffect;
	public float 		hpAmount = 2f;

	public override void DoEffect (Entity target) {
		// A null target gets no healing, effect or sound.
		if (!target) return;
		
		target.health.AddRestorableAmount(hpAmount);
		//hack restore to get around the immortality block in healmethod
		target.TakeHealing(hpAmount);
		
		Effect.Create(useEffect, target.pos);
		
		SoundManager.PlayASound(effectSound, target.pos);
	}
}
