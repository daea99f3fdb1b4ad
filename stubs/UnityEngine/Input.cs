// Stand-in for the Unity engine: Input (keys and mouse set by the host; the Input Manager's buttons and axes) and KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Held by the host; pressed for the coming frame only; down in this frame; down in the frame before.
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> thisFrame = new HashSet<KeyCode>();
		static HashSet<KeyCode> lastFrame = new HashSet<KeyCode>();

		// The Input Manager: each button (or the positive side of an axis) and its keys.
		internal static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
		{
			{ "Horizontal", new[] { KeyCode.D, KeyCode.RightArrow } },
			{ "Vertical", new[] { KeyCode.W, KeyCode.UpArrow } },
			{ "Submit", new[] { KeyCode.Return, KeyCode.Space } },
			{ "Cancel", new[] { KeyCode.Escape, KeyCode.X } },
			{ "Interact", new[] { KeyCode.F } },
			{ "Inventory", new[] { KeyCode.C } },
			{ "Map", new[] { KeyCode.M } },
			{ "Menu", new[] { KeyCode.Backspace } },
			{ "HealthPotion", new[] { KeyCode.Q } },
			{ "WeaponSwitch", new[] { KeyCode.E } },
			{ "ScreenShot", new[] { KeyCode.F12 } },
			{ "Skill1", new[] { KeyCode.Alpha1 } },
			{ "Skill2", new[] { KeyCode.Alpha2 } },
			{ "Skill3", new[] { KeyCode.Alpha3 } },
			{ "Skill4", new[] { KeyCode.Alpha4 } },
			{ "Skill5", new[] { KeyCode.Alpha5 } },
			{ "Skill6", new[] { KeyCode.Alpha6 } },
		};

		// The negative side of the axes.
		static readonly Dictionary<string, KeyCode[]> negative = new Dictionary<string, KeyCode[]>
		{
			{ "Horizontal", new[] { KeyCode.A, KeyCode.LeftArrow } },
			{ "Vertical", new[] { KeyCode.S, KeyCode.DownArrow } },
		};

		// In pixels, origin at the bottom left (set by the host).
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return thisFrame.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return thisFrame.Contains(key) && !lastFrame.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return !thisFrame.Contains(key) && lastFrame.Contains(key); }

		public static bool GetButton(string buttonName) { return Any(Keys(buttonName), GetKey); }

		public static bool GetButtonDown(string buttonName) { return Any(Keys(buttonName), GetKeyDown); }

		// -1, 0 or 1 at once (no smoothing).
		public static float GetAxis(string axisName)
		{
			float value = Any(Keys(axisName), GetKey) ? 1f : 0f;
			if (negative.TryGetValue(axisName, out KeyCode[] keys) && Any(keys, GetKey)) value -= 1f;
			return value;
		}

		static KeyCode[] Keys(string name)
		{
			if (buttons.TryGetValue(name, out KeyCode[] keys)) return keys;
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}

		static bool Any(KeyCode[] keys, Func<KeyCode, bool> test)
		{
			foreach (KeyCode k in keys)
				if (test(k)) return true;
			return false;
		}

		internal static void NextFrame()
		{
			lastFrame = thisFrame;
			thisFrame = new HashSet<KeyCode>(held);
			thisFrame.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			pressed.Clear();
			thisFrame.Clear();
			lastFrame.Clear();
			mousePosition = Vector3.zero;
		}
	}

	// Unity's key codes (the game's, those of the Input Manager table, and the usual letters, digits and F keys).
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287,
		F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		LeftShift = 304,
		LeftControl = 306,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}
}
