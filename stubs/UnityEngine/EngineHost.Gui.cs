// Stand-in for the Unity engine: the host's GUI driving (clicks, the texts on screen).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// A visible, interactable uGUI Button labelled text (child Text, or its name) is clicked now, and selected as
		// Unity's pointer selects it; otherwise an IMGUI click on text is queued for the next OnGUI pass.
		public static void Click(string text)
		{
			foreach (Button button in Object.FindObjectsOfType<Button>())
			{
				if (!button.enabled || !button.interactable || !OnShownCanvas(button)) continue;
				Text label = button.GetComponentInChildren<Text>();
				if ((label != null && GUI.SameText(label.text, text)) || GUI.SameText(button.gameObject.name, text))
				{
					if (EventSystems.EventSystem.current != null) EventSystems.EventSystem.current.SetSelectedGameObject(button.gameObject);
					button.onClick.Invoke();
					DestroyDue();   // a click is handled inside a frame: what it destroyed is gone before the next frame's Starts
					return;
				}
			}
			// A click on a Toggle flips isOn (which fires onValueChanged), as Unity's does.
			foreach (Toggle toggle in Object.FindObjectsOfType<Toggle>())
			{
				if (!toggle.enabled || !toggle.interactable || !OnShownCanvas(toggle)) continue;
				Text label = toggle.GetComponentInChildren<Text>();
				if ((label != null && GUI.SameText(label.text, text)) || GUI.SameText(toggle.gameObject.name, text))
				{
					toggle.isOn = !toggle.isOn;
					return;
				}
			}
			GUI.QueueClick(text);
		}

		// A visible, interactable uGUI Slider or Scrollbar named name is dragged to value (which fires onValueChanged);
		// false when there is none.
		public static bool Slide(string name, float value)
		{
			foreach (Slider slider in Object.FindObjectsOfType<Slider>())
				if (slider.enabled && slider.interactable && OnShownCanvas(slider) && GUI.SameText(slider.gameObject.name, name))
				{
					slider.value = value;
					return true;
				}
			foreach (Scrollbar bar in Object.FindObjectsOfType<Scrollbar>())
				if (bar.enabled && bar.interactable && OnShownCanvas(bar) && GUI.SameText(bar.gameObject.name, name))
				{
					bar.value = value;
					return true;
				}
			return false;
		}

		// An IMGUI click at a point in GUI coordinates (origin top left, y down), for the next OnGUI pass.
		public static void ClickAt(Vector2 point)
		{
			GUI.QueueClickAt(point);
		}

		// The texts IMGUI drew in the last OnGUI pass, then the texts of the visible uGUI Texts
		// (and the names of visible buttons that have no Text).
		public static List<string> ScreenTexts()
		{
			List<string> texts = GUI.LastFrameTexts();
			foreach (Text t in Object.FindObjectsOfType<Text>())
				if (t.enabled && OnShownCanvas(t) && !string.IsNullOrEmpty(t.text)) texts.Add(t.text);
			foreach (Button b in Object.FindObjectsOfType<Button>())
				if (b.enabled && OnShownCanvas(b) && b.GetComponentInChildren<Text>() == null) texts.Add(b.gameObject.name);
			return texts;
		}

		// Not under a disabled Canvas.
		private static bool OnShownCanvas(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null && !canvas.enabled) return false;
			}
			return true;
		}
	}
}
