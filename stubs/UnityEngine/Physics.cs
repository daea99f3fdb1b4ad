// Stand-in for the Unity engine: physics without dynamics (colliders as world boxes, overlap and ray queries, trigger messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		// A Collider has its own switch (it is a Component, not a Behaviour).
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The axis-aligned world box around the shape, placed by the transform.
		public Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 e = Vector3.Scale(LocalExtents(), transform.lossyScale);
				Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
				Vector3 size = 2f * new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x),
					Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
				return new Bounds(transform.TransformPoint(LocalCenter()), size);
			}
		}

		internal virtual Vector3 LocalCenter() { return Vector3.zero; }
		internal virtual Vector3 LocalExtents() { return Vector3.zero; }

		internal Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// Takes part in queries and triggers: switched on, on a live active object, its body detecting collisions.
		internal bool working
		{
			get
			{
				if (destroyed || !enabled || !gameObject.live || !gameObject.activeInHierarchy) return false;
				Rigidbody body = attachedRigidbody;
				return body == null || body.detectCollisions;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalExtents() { return size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalExtents() { return new Vector3(radius, radius, radius); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		// The axis along its height: 0 x, 1 y, 2 z.
		public int direction { get; set; } = 1;

		internal override Vector3 LocalCenter() { return center; }

		internal override Vector3 LocalExtents()
		{
			Vector3 e = new Vector3(radius, radius, radius);
			e[direction] = Mathf.Max(height * 0.5f, radius);
			return e;
		}
	}

	// Plain data: nothing moves it.
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; } = Vector3.zero;
		public Vector3 angularVelocity { get; set; } = Vector3.zero;
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;

		// A unit mass pushed for one frame.
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }

		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;

		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
	}

	// Layers by name: a fixed table in which 8 is "Wall".
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Wall", "Player" };

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
				if (names[i] != "" && names[i] == layerName) return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}

	public static class Physics
	{
		// Every layer but "Ignore Raycast", as in Unity.
		const int defaultRaycastLayers = ~(1 << 2);
		// Trigger pairs (collider ids) that touched in the last frame.
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// The working colliders whose world boxes meet the sphere (triggers included).
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius) found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, defaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, defaultRaycastLayers);
		}

		// The nearest world box the ray enters within maxDistance, on a layer of the mask (triggers included);
		// a box the ray starts inside is not hit, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			bool hit = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin) || !b.IntersectRay(ray, out float d) || d > maxDistance) continue;
				if (hit && d >= hitInfo.distance) continue;
				hit = true;
				hitInfo.hitCollider = c;
				hitInfo.distance = d;
				hitInfo.point = ray.GetPoint(d);
			}
			return hit;
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in EngineHost.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.working) list.Add(col);
			return list;
		}

		// Each frame: a trigger overlapping another collider, one of the two with a Rigidbody, sends
		// OnTriggerEnter (the first frame) and OnTriggerStay (every frame) to the scripts of both objects.
		internal static void SendTriggers()
		{
			List<Collider> all = Colliders();
			Bounds[] boxes = all.ConvertAll(c => c.bounds).ToArray();
			Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider, Collider, bool)> events = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < all.Count; i++)
			{
				if (!all[i].isTrigger) continue;
				for (int j = 0; j < all.Count; j++)
				{
					if (j == i || (all[j].isTrigger && j < i) || ReferenceEquals(all[i].gameObject, all[j].gameObject)) continue;
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j])) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					(int, int) key = all[i].id < all[j].id ? (all[i].id, all[j].id) : (all[j].id, all[i].id);
					now.Add(key);
					events.Add((all[i], all[j], !touching.Contains(key)));
				}
			}
			touching = now;
			foreach ((Collider a, Collider b, bool enter) in events)
			{
				if (enter) { Message(a, b, "OnTriggerEnter"); Message(b, a, "OnTriggerEnter"); }
				Message(a, b, "OnTriggerStay");
				Message(b, a, "OnTriggerStay");
			}
		}

		static void Message(Collider to, Collider other, string message)
		{
			foreach (Component c in to.gameObject.components.ToArray())
				if (c.running) EngineHost.Send(c, message, other);
		}

		internal static void Reset()
		{
			touching.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
