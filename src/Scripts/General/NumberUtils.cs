using UnityEngine;

public static class NumberUtils
{
	/// <summary>Rounds up with a chance equal to the fraction (2.3 gives 3 three times in ten), so the expected value is kept.</summary>
	public static int RoundToIntRandomly(float value)
	{
		float floor = Mathf.Floor(value);
		return (int)floor + (Random.value < value - floor ? 1 : 0);
	}
}
