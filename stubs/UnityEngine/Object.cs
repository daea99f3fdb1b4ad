// Stand-in for the Unity engine: Object, the base of everything the engine owns (name, "fake null", Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int lastId;
		internal int id = ++lastId;
		// Set when the object is really destroyed (at the end of the frame); from then on it equals null.
		internal bool destroyed;
		string ownName = "";

		// A component's name is its GameObject's name, as in Unity.
		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.name : ownName; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.name = value; else ownName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null) return IsNull(y);
			if ((object)y == null) return IsNull(x);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return other is Object o && this == o;
		}

		public override int GetHashCode() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Destroyed at the end of the frame, or at the end of the first frame after the delay has passed.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// Marks the GameObject; only a root object (and all under it) survives a scene load.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindAll(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in FindAll(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		// Live (not prefab, not destroyed) GameObjects that are active in the hierarchy, or their components.
		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in EngineHost.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Really destroys now: OnDisable and OnDestroy for the components, children first go with their parent.
		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Transform) Debug.LogWarning("Cannot destroy a Transform component.");
			else if (obj is Component c) c.DestroyNow();
			else obj.destroyed = true;
		}
	}
}
