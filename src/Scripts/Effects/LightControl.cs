/*
 * Records each child light's intensity once, then scales every light by a factor taken from the
 * gamma setting. Repeated calls to SetupLighting scale from the recorded bases, so the factor
 * never compounds.
 */
using UnityEngine;

public class LightControl : MonoBehaviour {

	float[] lightBasePowers;
	Light[] lights;
	
	public bool isMainLight;

	bool setupDone;
	
	void Awake() {
		SetupLighting();
	}

	public void SetupLighting() {

		if(!setupDone) {
			lights = GetComponentsInChildren<Light>();
			lightBasePowers = new float[lights.Length];
			
			for(int i = 0; i < lights.Length; i++) {
				lightBasePowers[i] = lights[i].intensity;
			}

			setupDone = true;
		}
		
		for(int i = 0; i < lights.Length; i++) {
			
			// For example, with gammaCorrection 0.5 a main light gets 1.4 times its base and any
			// other light gets 1.75 times.
			if(isMainLight) {
				lights[i].intensity = lightBasePowers[i] * 
					(0.4f + 2 * SettingManager.inst.settings.gammaCorrection);
			}
			
			else {
				lights[i].intensity = lightBasePowers[i] * 
					(1f + 1.5f * SettingManager.inst.settings.gammaCorrection);
			}
		}

	}
}
