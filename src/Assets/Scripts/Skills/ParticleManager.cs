using System.Collections;
using UnityEngine;

/// <summary>Ends particle objects gently: emission stops, the object goes once its last particles are gone.</summary>
public static class ParticleManager
{
	/// <summary>After delay (game time), stops the object's emission and destroys it once its particles have died.</summary>
	public static void DestroyParticleObj(GameObject obj, float delay = 0)
	{
		if (delay > 0)
			GameTime.inst.StartCoroutine(DestroyAfter(obj, delay));
		else
			StopAndDestroy(obj);
	}

	/// <summary>Destroys the objects: letting their particles fade out, or at once.</summary>
	public static void DestroyParticles(GameObject[] objs, bool letFade)
	{
		foreach (GameObject obj in objs) {
			if (!obj)
				continue;
			if (letFade)
				StopAndDestroy(obj);
			else
				Object.Destroy(obj);
		}
	}

	public static void SetParticleSystemsColor(ParticleSystem[] systems, Color color)
	{
		foreach (ParticleSystem ps in systems)
			ps.startColor = color;
	}

	private static IEnumerator DestroyAfter(GameObject obj, float delay)
	{
		yield return GameTime.WaitGameTime(delay);
		if (obj)
			StopAndDestroy(obj);
	}

	private static void StopAndDestroy(GameObject obj)
	{
		float lifetime = 0;
		foreach (ParticleSystem ps in obj.GetComponentsInChildren<ParticleSystem>()) {
			ps.enableEmission = false;
			lifetime = Mathf.Max(lifetime, ps.startLifetime);
		}
		Object.Destroy(obj, lifetime);
	}
}
