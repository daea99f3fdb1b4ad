// Stand-in for the Unity engine: the frame loop, scene loading and the API by which the host drives the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Every GameObject made and not yet destroyed (prefabs too), in the order they were made.
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		// Objects to destroy at the end of the frame once Time.time has reached the value.
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static string pendingLoad;
		internal static string dataFolder = Path.Combine(Path.GetTempPath(), "UnityStandIn");
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

		public static bool quitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build)
		{
			if (!sceneBuilders.ContainsKey(name)) sceneNames.Add(name);
			sceneBuilders[name] = build;
		}

		// Loads at once (Application.LoadLevel waits for the end of the frame).
		public static void LoadScene(string name)
		{
			pendingLoad = null;
			if (!sceneBuilders.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
				return;
			}
			List<GameObject> survivors = new List<GameObject>();
			foreach (GameObject go in Live())
			{
				if (go.transform.parent != null || go.destroyed) continue;
				if (go.dontDestroyOnLoad) go.Collect(survivors);
				else go.DestroyNow();
			}
			all.RemoveAll(g => g.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneNames.IndexOf(name);
			build();
			foreach (GameObject go in survivors)
				foreach (Component c in go.components.ToArray())
					if (c.running) Send(c, "OnLevelWasLoaded");
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		// One frame: pending Starts, Update, coroutines, LateUpdate, triggers, OnGUI, end-of-frame coroutines,
		// deferred destroys, then a pending scene load.
		public static void Step()
		{
			Time.NextFrame();
			Input.NextFrame();
			foreach (Component c in Running())
				if (!c.started && c.running)
				{
					c.started = true;
					Send(c, "Start");
				}
			SendAll("Update");
			RunCoroutines(false);
			SendAll("LateUpdate");
			Physics.SendTriggers();
			GUI.BeginFrame();
			SendAll("OnGUI");
			GUI.EndFrame();
			RunCoroutines(true);
			DestroyDue();
			if (pendingLoad == null) return;
			LoadScene(pendingLoad);
			DestroyDue(); // what the new scene's Awakes destroyed is gone before it is drawn
		}

		// A GameObject that is an asset: no messages, not found, not unloaded; Instantiate gives a live copy.
		public static GameObject NewPrefab(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		// Back to an empty world (scene registrations are kept).
		public static void Reset()
		{
			foreach (GameObject go in all.ToArray())
				if (go.transform.parent == null) go.DestroyNow();
			all.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingLoad = null;
			quitRequested = false;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			ResetGui();
		}

		// For EngineHost.Gui.cs to clear the GUI's state on Reset, if it needs to.
		static partial void ResetGui();

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.held.Add(key);
			else Input.held.Remove(key);
		}

		// Down in the coming frame, released in the one after.
		public static void Press(KeyCode key) { Input.pressed.Add(key); }

		public static void SetMousePosition(Vector3 p) { Input.mousePosition = p; }

		// A KeyCode name ("F", "Tab", "Alpha1"; a lone digit means its Alpha key) or a button name ("Submit", "Skill1").
		public static KeyCode? ParseKey(string keyOrButtonName)
		{
			string s = keyOrButtonName.Trim();
			if (s.Length == 0) return null;
			if (s.Length == 1 && char.IsDigit(s[0])) s = "Alpha" + s;
			if (!char.IsDigit(s[0]) && Enum.TryParse(s, true, out KeyCode key)) return key;
			foreach (KeyValuePair<string, KeyCode[]> button in Input.buttons)
				if (string.Equals(button.Key, s, StringComparison.OrdinalIgnoreCase)) return button.Value[0];
			return null;
		}

		// The folder of Application.dataPath and of the saved PlayerPrefs.
		public static void SetDataPath(string folder) { dataFolder = folder; Directory.CreateDirectory(folder); }

		// Live GameObjects (not prefabs, not destroyed), in the order they were made.
		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in all.ToArray())
				if (go.live) yield return go;
		}

		// The MonoBehaviours that get messages now, taken before the pass begins.
		static List<Component> Running()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c.switchedOn) list.Add(c);
			return list;
		}

		static void SendAll(string message)
		{
			foreach (Component c in Running())
				if (c.started && c.running) Send(c, message);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) c.done = true;
				else if (c.owner.gameObject.live && c.Ready(endOfFrame)) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Destroys what is due, including what OnDestroy itself destroys now.
		static void DestroyDue()
		{
			while (true)
			{
				List<Object> due = new List<Object>();
				pendingDestroys.RemoveAll(p =>
				{
					if (p.Value > Time.time) return false;
					due.Add(p.Key);
					return true;
				});
				if (due.Count == 0) break;
				foreach (Object o in due) Object.DestroyNow(o);
			}
			all.RemoveAll(g => g.destroyed);
		}

		static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();

		// The method of that name taking no argument (or one of argType), whatever its access, searched from
		// the object's class up to MonoBehaviour; found once per class.
		static MethodInfo FindMessage(Type type, string name, Type argType)
		{
			if (messages.TryGetValue((type, name, argType), out MethodInfo m)) return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (m == null && argType != null) m = t.GetMethod(name, flags, null, new[] { argType }, null);
			}
			messages[(type, name, argType)] = m;
			return m;
		}

		// Calls the message on a script if it has it; an exception is reported and the frame goes on, as in Unity.
		internal static void Send(Component c, string message, object arg = null)
		{
			if (!(c is MonoBehaviour)) return;
			Type argType = arg?.GetType() ?? (message == "OnLevelWasLoaded" ? typeof(int) : null);
			if (argType != null && typeof(Collider).IsAssignableFrom(argType)) argType = typeof(Collider);
			MethodInfo m = FindMessage(c.GetType(), message, argType);
			if (m == null) return;
			if (message == "OnLevelWasLoaded") arg = Application.loadedLevel;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
	}
}
