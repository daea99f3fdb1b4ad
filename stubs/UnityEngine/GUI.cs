// Stand-in for the Unity engine: GUI and GUILayout, immediate-mode GUI that records what it draws and takes queued clicks.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class GUI
	{
		private static GUISkin currentSkin;
		private static GUISkin defaultSkin;
		private static string currentTooltip = "";

		public static Color color { get; set; } = Color.white;

		// Setting null gives back the default skin, as in Unity.
		public static GUISkin skin
		{
			get
			{
				if (currentSkin != null) return currentSkin;
				if (defaultSkin == null) defaultSkin = new GUISkin();
				return defaultSkin;
			}
			set { currentSkin = value; }
		}

		// The tooltip of the control under the mouse drawn so far in this OnGUI pass.
		public static string tooltip { get { return currentTooltip; } set { currentTooltip = value ?? ""; } }

		public static void Box(Rect position, GUIContent content) { Content(position, content); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Content(position, content); }
		public static void Box(Rect position, string text) { Record(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record(text); }

		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Content(position, content); }

		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text)
		{
			Record(text);
			return TakeClick(text, position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record(text);
			return TakeClick(text, position) ? !value : value;
		}

		// Cells side by side.
		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			return SelectionGrid(position, selected, texts, texts == null ? 1 : texts.Length);
		}

		// Cells in rows of xCount.
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			if (texts == null || texts.Length == 0) return selected;
			foreach (string t in texts) Record(t);
			int columns = Math.Max(1, xCount);
			int rows = (texts.Length + columns - 1) / columns;
			float w = position.width / columns, h = position.height / rows;
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(position.x + (i % columns) * w, position.y + (i / columns) * h, w, h);
				if (TakeClick(texts[i], cell)) return i;
			}
			return selected;
		}

		// ---- The recording and the clicks, driven by the frame loop (EngineHost) ----

		private class Area { public float x, y, width, cursorY; }
		private class Click { public string text; public Vector2? point; }

		private static List<string> drawing = new List<string>();
		private static List<string> lastFrame = new List<string>();
		private static readonly List<Click> clicks = new List<Click>();
		private static readonly List<Area> areas = new List<Area>();

		// Before the OnGUI pass: a fresh recording and a Repaint event at the mouse (GUI coordinates: y down).
		internal static void BeginFrame()
		{
			drawing = new List<string>();
			areas.Clear();
			currentTooltip = "";
			Vector3 mouse = Input.mousePosition;
			Event.current = new Event { type = EventType.Repaint, mousePosition = new Vector2(mouse.x, Screen.height - mouse.y) };
		}

		// After the OnGUI pass: publish what was drawn; a click nothing took is dropped.
		internal static void EndFrame()
		{
			lastFrame = drawing;
			drawing = new List<string>();
			clicks.Clear();
		}

		internal static List<string> LastFrameTexts() { return new List<string>(lastFrame); }
		internal static void QueueClick(string text) { clicks.Add(new Click { text = text }); }
		internal static void QueueClickAt(Vector2 point) { clicks.Add(new Click { point = point }); }

		// Same text for a click: trimmed, case-insensitive, with or without rich-text tags.
		internal static bool SameText(string drawn, string wanted)
		{
			if (drawn == null || wanted == null) return false;
			if (string.Equals(drawn.Trim(), wanted.Trim(), StringComparison.OrdinalIgnoreCase)) return true;
			return string.Equals(Regex.Replace(drawn, "<[^>]*>", "").Trim(), wanted.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		// A text drawn; the same text drawn again at once (outlined text) is kept once.
		internal static void Record(string text)
		{
			if (string.IsNullOrEmpty(text)) return;
			if (drawing.Count > 0 && drawing[drawing.Count - 1] == text) return;
			drawing.Add(text);
		}

		private static void Content(Rect position, GUIContent content)
		{
			if (content == null) return;
			Record(content.text);
			if (!string.IsNullOrEmpty(content.tooltip) && Event.current != null && Contains(position, Event.current.mousePosition))
				currentTooltip = content.tooltip;
		}

		// Takes the first queued click on this text or inside this rect (rects are relative to the open GUILayout area).
		internal static bool TakeClick(string text, Rect position)
		{
			for (int i = 0; i < clicks.Count; i++)
			{
				Click c = clicks[i];
				bool hit = c.point.HasValue ? Contains(position, c.point.Value) : SameText(text, c.text);
				if (hit)
				{
					clicks.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		private static bool Contains(Rect r, Vector2 p)
		{
			float ox = 0, oy = 0;
			if (areas.Count > 0) { ox = areas[areas.Count - 1].x; oy = areas[areas.Count - 1].y; }
			return p.x >= r.x + ox && p.x < r.x + ox + r.width && p.y >= r.y + oy && p.y < r.y + oy + r.height;
		}

		// GUILayout: an area moves the origin; its controls are stacked top to bottom at the area's width.
		internal static void PushArea(Rect r)
		{
			Area outer = areas.Count > 0 ? areas[areas.Count - 1] : null;
			areas.Add(new Area { x = r.x + (outer == null ? 0 : outer.x), y = r.y + (outer == null ? 0 : outer.y), width = r.width });
		}

		internal static void PopArea()
		{
			if (areas.Count > 0) areas.RemoveAt(areas.Count - 1);
		}

		internal static Rect NextLayoutRect(string text)
		{
			if (areas.Count == 0) areas.Add(new Area { width = Screen.width });
			Area a = areas[areas.Count - 1];
			float h = Math.Max(20f, skin.GetStyle("label").CalcHeight(new GUIContent(text), a.width));
			Rect r = new Rect(0, a.cursorY, a.width, h);
			a.cursorY += h + 2f;
			return r;
		}
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.PushArea(screenRect); }

		public static void BeginArea(Rect screenRect, string text)
		{
			GUI.Record(text);
			GUI.PushArea(screenRect);
		}

		public static void EndArea() { GUI.PopArea(); }

		public static bool Button(string text)
		{
			GUI.Record(text);
			return GUI.TakeClick(text, GUI.NextLayoutRect(text));
		}

		public static void Label(string text)
		{
			GUI.Record(text);
			GUI.NextLayoutRect(text);
		}
	}
}
