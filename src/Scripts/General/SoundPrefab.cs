using UnityEngine;

/// <summary>
/// A sound: the prefab it sits on is what SoundManager plays.
/// </summary>
public class SoundPrefab : MonoBehaviour
{
}
