// Stand-in for the Unity engine: Object.Instantiate, copying a GameObject with its children and components as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Object
	{
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Copy(original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Copy(original, t => { t.position = position; t.rotation = rotation; });
		}

		// A copy of the whole GameObject (of a component: of its GameObject, returning the copy's matching component):
		// new objects and components, the serialized fields copied, references into the copied hierarchy
		// re-pointed at the copies; then Awake and OnEnable on the copies if they are live and active.
		static Object Copy(Object original, Action<Transform> place)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object plain = (Object)original.MemberwiseClone();
				plain.id = ++lastId;
				plain.name = original.name + "(Clone)";
				return plain;
			}
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject root = CopyObjects(source, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) CopyFields(pair.Key, pair.Value, copies);
			root.name = source.name + "(Clone)";
			place?.Invoke(root.transform);
			List<GameObject> tree = new List<GameObject>();
			root.Collect(tree);
			foreach (GameObject go in tree)
				if (go.live && go.activeInHierarchy) go.Activate();
			return copies[original];
		}

		// The GameObjects and components of the hierarchy, new and still blank (no messages yet).
		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			copies[source] = go;
			copies[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				copies[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CopyObjects(child.gameObject, copies).transform.Link(go.transform);
			return go;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
		{
			if (source is GameObject) return;
			if (source is Transform t)
			{
				Transform tc = (Transform)copy;
				tc.localPositionValue = t.localPositionValue;
				tc.localRotationValue = t.localRotationValue;
				tc.localScaleValue = t.localScaleValue;
			}
			if (source is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
			foreach (FieldInfo f in SerializedFields(source.GetType()))
				f.SetValue(copy, CopyValue(f.GetValue(source), copies, 0));
		}

		static readonly Dictionary<Type, List<FieldInfo>> serializedFields = new Dictionary<Type, List<FieldInfo>>();

		// The fields a copy takes: in the engine's own types all of them, in the game's the public or
		// [SerializeField] ones of serializable types; never [NonSerialized] ones nor the engine's bookkeeping.
		static List<FieldInfo> SerializedFields(Type type)
		{
			if (serializedFields.TryGetValue(type, out List<FieldInfo> fields)) return fields;
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && IsSerializable(f.FieldType)))
						fields.Add(f);
				}
			}
			serializedFields[type] = fields;
			return fields;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		// What Unity's serializer keeps: primitives, enums, strings, engine objects and values, one-level
		// arrays and List<T> of those, and the game's [Serializable] classes and structs.
		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly;
		}

		static bool IsElement(Type t) { return !t.IsArray && !IsList(t) && IsSerializable(t); }

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// A copy of a field's value: engine objects re-pointed into the copy (or shared), arrays and lists copied,
		// other classes and structs copied field by field (to Unity's depth limit).
		static object CopyValue(object value, Dictionary<Object, Object> copies, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return copies.TryGetValue(o, out Object c) ? c : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
			if (value is Array array)
			{
				Array result = (Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), copies, depth), i);
				return result;
			}
			if (IsList(t))
			{
				IList result = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) result.Add(CopyValue(item, copies, depth));
				return result;
			}
			if (t.Assembly == typeof(object).Assembly || (t.IsValueType && t.Assembly == typeof(Object).Assembly)) return value;
			if (depth >= 7) return null;
			object copy = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in SerializedFields(t))
				f.SetValue(copy, CopyValue(f.GetValue(value), copies, depth + 1));
			return copy;
		}
	}
}
