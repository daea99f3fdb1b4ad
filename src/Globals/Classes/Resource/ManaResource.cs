/*
 * A full-start Mana resource with a blue UI color.
 */
using UnityEngine;

public class ManaResource : Resource {
	public ManaResource(float Max) : base(Max)
	{
		name = "Mana";
		restorableMissingAmount = 1;
		UIPrimaryColor = new Color(0.1f, 0f , 0.8f);
	}
}
