// Stand-in for the Unity engine: EventTrigger (namespace UnityEngine.EventSystems), the pointer enter and exit calls
// set in the inspector on a uGUI object; EngineHost.Hover plays the mouse moving onto such an object.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID;
			public UIEvent callback = new UIEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		internal void Send(EventTriggerType id)
		{
			foreach (Entry e in triggers.ToArray())
				if (e != null && e.eventID == id) e.callback.Invoke();
		}
	}
}

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static EventSystems.EventTrigger hovered;

		// The mouse moves onto the visible uGUI object named text (or labelled so by a child Text) that has an
		// EventTrigger: the one it left gets PointerExit, this one PointerEnter. False when there is none (the mouse
		// then has left the last one).
		public static bool Hover(string text)
		{
			EventSystems.EventTrigger found = null;
			foreach (EventSystems.EventTrigger t in Object.FindObjectsOfType<EventSystems.EventTrigger>())
			{
				if (!t.enabled || !OnShownCanvas(t)) continue;
				Text label = t.GetComponentInChildren<Text>();
				if (GUI.SameText(t.gameObject.name, text) || (label != null && GUI.SameText(label.text, text))) { found = t; break; }
			}
			if (found == hovered) return found != null;
			if (hovered != null) hovered.Send(EventSystems.EventTriggerType.PointerExit);
			hovered = found;
			if (found != null) found.Send(EventSystems.EventTriggerType.PointerEnter);
			return found != null;
		}
	}
}
