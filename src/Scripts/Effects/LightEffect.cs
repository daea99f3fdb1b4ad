/*
 * Once FadeOut starts fadeTimer, each frame sets the light to the intensity recorded at Start
 * times the timer's remaining fraction, so it dims toward zero. Start also adds a LightControl if
 * the object lacks one.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {

	public Timer fadeTimer;
	
	private float baseIntensity;

	void Start () {

		if(!GetComponent<Light>()) {
			return;
		}

		gameObject.AddComponentIfMissing<LightControl>();
		
		fadeTimer = new Timer(0.5f, Timer.enTimerType.oneShot, false, true, true);

		baseIntensity = GetComponent<Light>().intensity;

	}
	
	void Update () {

		if(!GetComponent<Light>()) {
			return;
		}
		
		if(fadeTimer.running) {

			GetComponent<Light>().intensity = baseIntensity * fadeTimer.TimeRemainingPerc;

		}
	}
	
	public void FadeOut(float newInterval = -1) {

		if(!fadeTimer.running) {
			fadeTimer.Start(newInterval);
		}
	}

}
