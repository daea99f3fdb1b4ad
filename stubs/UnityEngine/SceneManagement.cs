// Stand-in for the Unity engine: the UnityEngine.SceneManagement namespace, imported by the game but not used.
namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Empty here, while Unity's SceneManager loads and unloads scenes.
	/// </summary>
	public static class SceneManager
	{
	}
}
