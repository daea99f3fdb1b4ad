using UnityEngine;

/// <summary>Draws from UnityEngine.Random, so that Random.seed reproduces a map.</summary>
public static class ERandom
{
	/// <summary>A uniform int in [0, max).</summary>
	public static int RandInt(int max)
	{
		return Mathf.Min((int)(Random.value * max), max - 1);
	}
}
