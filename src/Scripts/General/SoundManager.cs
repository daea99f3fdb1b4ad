using UnityEngine;

/// <summary>
/// Plays the sounds and keeps the music that fits the situation.
/// There is no audio device: a sound plays as an instance of its prefab, removed when it has played;
/// the music plays as an instance kept under the manager until other music is chosen.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public bool soundsEnabled = true;

	public SoundPrefab currentMusic;
	private GameObject musicObject;

	/// <summary>
	/// Every sound instance is destroyed after 2 s, so longer clips are cut off.
	/// </summary>
	private const float soundLength = 2f;

	/// <summary>
	/// Plays a sound at a position; not spatial, it plays like a UI sound.
	/// </summary>
	public static void PlayASound(SoundPrefab sound, Vector3 position, bool spatial = true)
	{
		if (spatial)
			inst.Play(sound, position, null);
		else
			PlaySound(sound);
	}

	public static void PlaySound(SoundPrefab sound)
	{
		// Non-spatial sounds spawn at the manager and are parented to it.
		inst.Play(sound, inst.transform.position, inst.transform);
	}

	private void Play(SoundPrefab sound, Vector3 position, Transform parent)
	{
		// Example: master 0.5 and effects 0 give 0, so nothing is spawned.
		if (!soundsEnabled || !sound || Volume(SettingManager.inst.settings.effectVolume) <= 0f)
			return;

		GameObject g = Instantiate(sound.gameObject, position, Quaternion.identity);
		g.transform.parent = parent;
		Destroy(g, soundLength);
	}

	/// <summary>
	/// Battle scenes play the level's music, else its chapter's; other scenes and defeat have none.
	/// The same music keeps playing unless forced to restart.
	/// </summary>
	public void ChooseMusic(bool force = false)
	{
		GameC game = GameC.inst;
		SoundPrefab music = null;

		if (soundsEnabled && Volume(SettingManager.inst.settings.musicVolume) > 0f && GameC.isBattleScene && !game.defeated)
			music = game.currentLevel.levelMusic ? game.currentLevel.levelMusic : game.currentLevelSet.levelSetMusic;

		// The same music without force keeps the current instance playing.
		if (music == currentMusic && !force)
			return;

		// The old instance goes even when the new music is null, which leaves silence.
		if (musicObject)
			Destroy(musicObject);

		currentMusic = music;
		if (music)
		{
			musicObject = Instantiate(music.gameObject, transform.position, Quaternion.identity);
			musicObject.transform.parent = transform;
		}
	}

	private static float Volume(float channelVolume)
	{
		// Example: master 0.8 and channel 0.5 give 0.4.
		return SettingManager.inst.settings.masterVolume * channelVolume;
	}
}
