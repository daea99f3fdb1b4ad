using System;
using System.Reflection;
using UnityEngine;

public static class ExtensionMethods
{
	/// <summary>The GameObject's component T, added if it has none.</summary>
	public static T AddComponentIfMissing<T>(this GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		if (component == null)
			component = go.AddComponent<T>();
		return component;
	}

	public static Vector3 Pos(this GameObject go)
	{
		return go.transform.position;
	}

	/// <summary>
	/// Adds a component of the original's type to the destination and copies into it the fields that
	/// Unity serializes (public or [SerializeField], not [NonSerialized]) of the game's classes.
	/// </summary>
	public static Component CopyComponent(this Component original, GameObject destination)
	{
		Type type = original.GetType();
		Component copy = destination.AddComponent(type);
		for (Type t = type; t.Assembly != typeof(Component).Assembly; t = t.BaseType) {
			foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
				if (serialized && !field.IsDefined(typeof(NonSerializedAttribute), false))
					field.SetValue(copy, field.GetValue(original));
			}
		}
		return copy;
	}
}
