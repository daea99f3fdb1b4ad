// Stand-in for the Unity engine: AudioListener, the scene's ears (there is no sound).
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
	}
}
