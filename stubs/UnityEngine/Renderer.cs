// Stand-in for the Unity engine: renderers and materials, plain holders of what the game sets (nothing is drawn).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// Renderer has its own enabled switch (it is a Component, not a Behaviour).
		public bool enabled { get; set; } = true;

		// One list of materials; material and sharedMaterial are its first entry.
		Material[] slots = new Material[0];

		public Material material
		{
			get { return slots.Length > 0 ? slots[0] : null; }
			set
			{
				// A new array, so that a copy made by Instantiate never shares it.
				Material[] next = slots.Length == 0 ? new Material[1] : (Material[])slots.Clone();
				next[0] = value;
				slots = next;
			}
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return (Material[])slots.Clone(); }
			set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Material : Object
	{
	}
}
