// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (the game's scripts), with their life cycle.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;
		// Life cycle: Awake sent, OnEnable sent (and not yet undone by OnDisable), Start sent.
		internal bool awoken, enableSent, started;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }

		public string tag
		{
			get { return gameObjectValue.tag; }
			set { gameObjectValue.tag = value; }
		}

		public Component GetComponent(System.Type type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }

		// Enabled for the messages: a Behaviour's switch is on (other components are always on).
		internal bool switchedOn { get { return !(this is Behaviour b) || b.enabled; } }

		// In the world, on an active object, switched on: it gets Update and the other messages.
		internal bool running
		{
			get { return !destroyed && switchedOn && gameObjectValue.live && gameObjectValue.activeInHierarchy; }
		}

		// Called when the object is (or becomes) live and active: Awake once, then OnEnable if switched on.
		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				EngineHost.Send(this, "Awake");
			}
			if (!enableSent && running)
			{
				enableSent = true;
				EngineHost.Send(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (!enableSent) return;
			enableSent = false;
			EngineHost.Send(this, "OnDisable");
		}

		// OnDisable, OnDestroy (if it was ever awake), then gone from its GameObject.
		internal void DestroyNow()
		{
			if (destroyed) return;
			Deactivate();
			if (awoken) EngineHost.Send(this, "OnDestroy");
			if (this is MonoBehaviour mb) mb.StopAllCoroutines();
			destroyed = true;
			if (!(this is Transform)) gameObjectValue.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		// Switching a behaviour of a live active object sends OnEnable / OnDisable, as in Unity.
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (gameObjectValue == null || !awoken) return;
				if (value) Activate();
				else Deactivate();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour() { }

		// Runs the routine to its first yield at once; the frame loop carries it on.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			EngineHost.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.coroutines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}
	}
}
