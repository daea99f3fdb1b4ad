// Stand-in for the Unity engine: GameObject, a named holder of components (transform first), active or not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool dontDestroyOnLoad;
		// Made by EngineHost.NewPrefab: this object and all under it are an asset, not part of the world.
		internal bool prefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Transform t = rect ? new RectTransform() : new Transform();
			t.gameObjectValue = this;
			components.Add(t);
			EngineHost.all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// A prefab (or part of one), or a copy in the world.
		internal bool isPrefab
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.prefab) return true;
				return false;
			}
		}

		// In the world: not destroyed and not part of a prefab. Messages go only to live active objects.
		internal bool live { get { return !destroyed && !isPrefab; } }

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			ChangeActivation(() => activeSelfValue = value);
		}

		// Runs a change that may activate or deactivate this object and those under it, then sends
		// Awake/OnEnable to those that became active and OnDisable to those that became inactive.
		internal void ChangeActivation(Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			List<bool> before = tree.ConvertAll(g => g.live && g.activeInHierarchy);
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].live && tree[i].activeInHierarchy;
				if (now && !before[i]) tree[i].Activate();
				else if (!now && before[i]) tree[i].Deactivate();
			}
		}

		// This object and all under it, parents first.
		internal void Collect(List<GameObject> into)
		{
			into.Add(this);
			foreach (Transform child in transform.children) child.gameObject.Collect(into);
		}

		// Awake (once) then OnEnable, component by component.
		internal void Activate()
		{
			foreach (Component c in components.ToArray()) c.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				c.Deactivate();
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// The required components first, then the component itself; Awake and OnEnable at once on a live active object.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(req.requiredComponent) == null) AddComponent(req.requiredComponent);
			if (type == typeof(RectTransform)) return transform as RectTransform ?? RectTransform.ReplaceTransform(this);
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (live && activeInHierarchy) c.Activate();
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			return found.ToArray();
		}

		// Depth first over this object and those under it that are active (the inactive are skipped, as in Unity).
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (activeInHierarchy) AddInChildren(found);
			return found.ToArray();
		}

		void AddInChildren<T>(List<T> found)
		{
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelfValue) child.gameObject.AddInChildren(found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// The first live active object of that name; "a/b" is a path from a root object.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in EngineHost.Live())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				if (go.transform.parent != null) continue;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.Live())
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}

		// Children first: OnDisable on the enabled ones, OnDestroy, then the object is gone.
		internal void DestroyNow()
		{
			if (destroyed) return;
			if (live && activeInHierarchy) ChangeActivation(() => activeSelfValue = false);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			EngineHost.all.Remove(this);
		}
	}
}
