// Stand-in for the Unity engine: Gradient, a colour over time from 0 to 1.
using System;

namespace UnityEngine
{
	[Serializable]
	public class Gradient
	{
		// A new gradient is white from start to end, and nothing sets other colour keys.
		public Color Evaluate(float time) { return Color.white; }
	}
}
