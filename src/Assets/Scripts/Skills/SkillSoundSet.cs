/*
 * Holds one SoundPrefab per enSo entry, each field named after its entry.
 */
using UnityEngine;

public class SkillSoundSet : MonoBehaviour
{
	public enum enSo { casting, castFinish, hit, specialEffect }

	public SoundPrefab casting;
	public SoundPrefab castFinish;
	public SoundPrefab hit;
	public SoundPrefab specialEffect;
}
