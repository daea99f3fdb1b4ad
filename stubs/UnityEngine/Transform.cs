// Stand-in for the Unity engine: Transform (parent, children, local and world placement) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPositionValue = Vector3.zero;
		/// <summary>
		/// Enumerates a snapshot of the children, so reparenting or adding children inside a
		/// foreach neither skips nor repeats any; Unity's enumerator reads the live child list by
		/// index as it goes, so there moving children out during the loop skips some.
		/// </summary>
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;

		// Made only with its GameObject.
		internal Transform() { }

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		// The world scale, leaving out the skew that rotated parents would give.
		internal Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, position);
			return parentValue == null ? p : parentValue.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentValue == null ? position : parentValue.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
			return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
		}

		// A child by name, or a path of names "a/b/c" down the hierarchy.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.gameObject.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// The children as they are when the loop starts.
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		// Keeps the world placement (or the local one); the object may become active or inactive with its new parent.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == null) parent = null; // a destroyed parent counts as none
			if (ReferenceEquals(parent, parentValue)) return;
			for (Transform t = parent; t != null; t = t.parentValue)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make an object a child of itself."); return; }
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			gameObject.ChangeActivation(() =>
			{
				Link(parent);
				if (!worldPositionStays) return;
				position = worldPosition;
				rotation = worldRotation;
				Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
				localScaleValue = new Vector3(Divide(worldScale.x, s.x), Divide(worldScale.y, s.y), Divide(worldScale.z, s.z));
			});
		}

		// Changes the parent only (no placement kept, no messages).
		internal void Link(Transform parent)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = parent;
			if (parent != null) parent.children.Add(this);
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1,
		}

		Vector2 size;

		internal RectTransform() { }

		/// <summary>
		/// Stored apart here: setting offsetMin leaves anchoredPosition as it was, while in Unity
		/// both come from the same rect, so setting offsetMin also moves anchoredPosition and
		/// changes sizeDelta.
		/// </summary>
		public Vector2 anchoredPosition { get; set; }
		public Vector2 offsetMin { get; set; }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			// Only records the size in a private field that nothing reads, so the rect and any
			// layout stay as they were; Unity's call resizes the rect along that axis.
			if (axis == Axis.Horizontal) this.size.x = size;
			else this.size.y = size;
		}

		// AddComponent<RectTransform>() on an object with a plain Transform: the RectTransform takes its place.
		internal static RectTransform ReplaceTransform(GameObject go)
		{
			Transform old = go.transform;
			RectTransform rt = new RectTransform();
			rt.gameObjectValue = go;
			rt.localPositionValue = old.localPositionValue;
			rt.localRotationValue = old.localRotationValue;
			rt.localScaleValue = old.localScaleValue;
			rt.parentValue = old.parentValue;
			if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rt;
			foreach (Transform child in old.children)
			{
				child.parentValue = rt;
				rt.children.Add(child);
			}
			go.components[0] = rt;
			old.destroyed = true;
			return rt;
		}
	}
}
