// Stand-in for the Unity engine: Light, a plain holder of its intensity (nothing is lit).
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}
}
