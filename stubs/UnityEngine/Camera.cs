// Stand-in for the Unity engine: Camera, with a plain fixed perspective projection (nothing is rendered).
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// Every camera sees 60 degrees from bottom to top of the screen, looking along its transform's forward.
		const float verticalFieldOfView = 60f;

		static Camera current;

		// The first enabled camera tagged "MainCamera"; failing that, the first enabled camera, then any camera.
		public static Camera main
		{
			get
			{
				Camera[] cameras = FindObjectsOfType<Camera>();
				foreach (Camera c in cameras)
					if (c.enabled && c.tag == "MainCamera") return c;
				foreach (Camera c in cameras)
					if (c.enabled) return c;
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		// Makes the camera the one being rendered with; nothing here reads it back.
		public static void SetupCurrent(Camera cur)
		{
			current = cur;
		}

		// Half the screen's height and width, seen one unit in front of the camera.
		static float HalfHeight() { return (float)Math.Tan(verticalFieldOfView * 0.5f * Mathf.Deg2Rad); }

		static float HalfWidth() { return HalfHeight() * Screen.width / Math.Max(Screen.height, 1); }

		// The ray from the camera through a screen point (pixels, origin at the bottom left).
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float sx = (pos.x / Math.Max(Screen.width, 1) * 2f - 1f) * HalfWidth();
			float sy = (pos.y / Math.Max(Screen.height, 1) * 2f - 1f) * HalfHeight();
			return new Ray(transform.position, transform.rotation * new Vector3(sx, sy, 1f));
		}

		// The screen point (pixels, origin at the bottom left) where a world point appears;
		// z is its depth in front of the camera (negative when behind it).
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1e-6f) local.z = 1e-6f;
			float sx = local.x / local.z / HalfWidth();
			float sy = local.y / local.z / HalfHeight();
			return new Vector3((sx + 1f) / 2f * Screen.width, (sy + 1f) / 2f * Screen.height, local.z);
		}
	}
}
