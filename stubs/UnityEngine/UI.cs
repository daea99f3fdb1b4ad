// Stand-in for the Unity engine: the uGUI components (namespace UnityEngine.UI) and the small events the host wires to them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Text : Graphic
	{
		private string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : Graphic
	{
		private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class Selectable : MonoBehaviour
	{
		private bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		public UIEvent onClick = new UIEvent();
	}

	// Setting a new value calls onValueChanged, as in Unity.
	public class Slider : Selectable
	{
		private float m_Value;
		public UIEvent<float> onValueChanged = new UIEvent<float>();

		public virtual float value
		{
			get { return m_Value; }
			set
			{
				// No clamping here: any float is stored and passed on, while Unity keeps a
				// Slider's value within minValue and maxValue (0 to 1 by default) and rounds it
				// when wholeNumbers is set.
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		private float m_Value;
		public UIEvent<float> onValueChanged = new UIEvent<float>();

		public float value
		{
			get { return m_Value; }
			set
			{
				// Unlike Unity, which clamps a Scrollbar's value to 0 to 1, any float is stored
				// and sent to the listeners.
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Toggle : Selectable
	{
		private bool m_IsOn;
		public UIEvent<bool> onValueChanged = new UIEvent<bool>();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	// ---- Events: persistent calls (as the inspector sets them; copied by Instantiate, target re-pointed)
	// ---- plus runtime listeners (AddListener; not copied).

	// A call set in the inspector: a method of target by name, with a fixed argument (objectArgument, or
	// argument: the text of an int, float, bool, string or enum value) or, when neither is set, the event's value.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public Object objectArgument;
		public string argument;
	}

	[Serializable]
	public abstract class UIEventBase
	{
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();

		public void AddPersistentListener(Object target, string methodName, object argument = null)
		{
			var call = new PersistentCall { target = target, methodName = methodName };
			if (argument is Object o) call.objectArgument = o;
			else if (argument != null) call.argument = Convert.ToString(argument, CultureInfo.InvariantCulture);
			persistentCalls.Add(call);
		}

		protected void InvokePersistent(object[] eventArgs)
		{
			if (persistentCalls == null) return;
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				if (call == null || call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
				var methods = call.target.GetType()
					.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == call.methodName)
					.OrderByDescending(m => m.GetParameters().Length);
				object[] args = null;
				MethodInfo method = methods.FirstOrDefault(m => (args = Arguments(call, m.GetParameters(), eventArgs)) != null);
				if (method == null)
					throw new MissingMethodException(call.target.GetType().Name, call.methodName);
				method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		private static object[] Arguments(PersistentCall call, ParameterInfo[] ps, object[] eventArgs)
		{
			if (call.objectArgument is not null)
				return ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(call.objectArgument) ? new object[] { call.objectArgument } : null;
			if (call.argument != null)
			{
				object value = ps.Length == 1 ? Parse(call.argument, ps[0].ParameterType) : null;
				return value == null ? null : new[] { value };
			}
			if (ps.Length == 0) return new object[0];
			if (ps.Length != eventArgs.Length) return null;
			for (int i = 0; i < ps.Length; i++)
				if (!ps[i].ParameterType.IsInstanceOfType(eventArgs[i])) return null;
			return eventArgs;
		}

		private static object Parse(string s, Type type)
		{
			if (type == typeof(string)) return s;
			if (type == typeof(int) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
			if (type == typeof(bool) && bool.TryParse(s, out bool b)) return b;
			if (type.IsEnum && Enum.TryParse(type, s, true, out object e)) return e;
			return null;
		}
	}

	[Serializable]
	public class UIEvent : UIEventBase
	{
		[NonSerialized] private List<Action> listeners;

		public void AddListener(Action call) { (listeners ??= new List<Action>()).Add(call); }
		public void RemoveAllListeners() { listeners?.Clear(); }

		public void Invoke()
		{
			InvokePersistent(new object[0]);
			if (listeners != null) foreach (Action a in listeners.ToArray()) a();
		}
	}

	[Serializable]
	public class UIEvent<T> : UIEventBase
	{
		[NonSerialized] private List<Action<T>> listeners;

		public void AddListener(Action<T> call) { (listeners ??= new List<Action<T>>()).Add(call); }
		public void RemoveAllListeners() { listeners?.Clear(); }

		public void Invoke(T value)
		{
			InvokePersistent(new object[] { value });
			if (listeners != null) foreach (Action<T> a in listeners.ToArray()) a(value);
		}
	}
}
