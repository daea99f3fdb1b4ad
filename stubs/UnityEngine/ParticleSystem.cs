// Stand-in for the Unity engine: ParticleSystem, a plain holder of the settings the game reads and writes (no particles).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float startLifetime { get; set; } = 5f;
	}
}
