/// <summary>
/// A sound of a sound set, as SoundManager plays it.
/// </summary>
[System.Serializable]
public struct EAudioClip
{
	public SoundPrefab sound;

	public static explicit operator EAudioClip(SoundPrefab sound)
	{
		return new EAudioClip { sound = sound };
	}
}
