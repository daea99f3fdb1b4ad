/*
 * Instantiates a copy and parents it under a container GameObject, found by name or created. Both
 * overloads go through PutUnder; the first does so only when it is given a parentName.
 */
using UnityEngine;

/// <summary>Instantiation under a named container object (made if missing), to keep the scene tidy.</summary>
public static class EInstantiation
{
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, string parentName = null, bool worldPositionStays = false)
	{
		Object copy = Object.Instantiate(original, position, rotation);
		if (parentName != null)
			PutUnder(copy, parentName, worldPositionStays);
		return copy;
	}

	public static Object Instantiate(Object original, string parentName, bool worldPositionStays)
	{
		Object copy = Object.Instantiate(original);
		PutUnder(copy, parentName, worldPositionStays);
		return copy;
	}

	private static void PutUnder(Object copy, string parentName, bool worldPositionStays)
	{
		// GameObject.Find returns only active objects, so an inactive container is not found and a
		// new one is made.
		GameObject container = GameObject.Find(parentName);
		if (!container)
			container = new GameObject(parentName);
		// The copy must be a GameObject or a Component; for a component, its GameObject's
		// transform is the one moved.
		Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
		t.SetParent(container.transform, worldPositionStays);
	}
}
