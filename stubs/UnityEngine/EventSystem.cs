// Stand-in for the Unity engine: EventSystem (namespace UnityEngine.EventSystems), which remembers the selected uGUI object.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		private static EventSystem s_Current;
		private GameObject m_Selected;

		// The live event system that was enabled last, or else the first one found.
		public static EventSystem current
		{
			get
			{
				if (s_Current == null || !s_Current.enabled) s_Current = FindObjectOfType<EventSystem>();
				return s_Current;
			}
			set { s_Current = value; }
		}

		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		public void SetSelectedGameObject(GameObject selected) { m_Selected = selected; }

		private void OnEnable() { s_Current = this; }

		private void OnDisable()
		{
			if (s_Current == this) s_Current = null;
		}
	}
}
