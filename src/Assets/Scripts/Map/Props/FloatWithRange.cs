using UnityEngine;

/// <summary>An inspector number: baseValue give or take variance, drawn anew on each read.</summary>
[System.Serializable]
public struct FloatWithRange
{
	public float baseValue;
	public float variance;

	/// <summary>
	/// Uniform in [baseValue - variance, baseValue + variance]; e.g. 1 with 0.2 gives 0.8 to 1.2.
	/// </summary>
	public float getValue { get { return baseValue + (Random.value * 2 - 1) * variance; } }
}
