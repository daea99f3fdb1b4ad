// Stand-in for the Unity engine: Event (the current IMGUI event) and EventType.
namespace UnityEngine
{
	public enum EventType
	{
		Repaint = 7
	}

	// Each OnGUI pass has one event: a Repaint at the mouse position (GUI.BeginFrame sets it).
	public sealed class Event
	{
		public static Event current { get; set; } = new Event();

		public EventType type { get; set; } = EventType.Repaint;
		public Vector2 mousePosition { get; set; }

		internal Event() { }
	}
}
