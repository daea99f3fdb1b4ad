/*
 * A Resource named Health with a green UI color and a restorable fraction that defaults to 1.
 */
using UnityEngine;

public class HealthResource : Resource {
	public HealthResource() {
		
	}
	public HealthResource(float Max, float RestorableMissingAmount = 1f) : base(Max)
	{
		name = "Health";
		UIPrimaryColor = new Color(0.1f,0.8f,0.1f);
		restorableMissingAmount = RestorableMissingAmount;
	}
}
