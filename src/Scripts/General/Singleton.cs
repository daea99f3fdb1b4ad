using UnityEngine;

/// <summary>
/// Base of the game's one-of-a-kind components: `inst` is the instance configured in the scene,
/// found on first use (so it works while other objects are still in Awake) and kept until destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T inst {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
