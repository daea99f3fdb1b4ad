using UnityEngine;

public class EntitySoundSet : MonoBehaviour
{
	/// <summary>
	/// Names one of the three sounds below.
	/// </summary>
	public enum enSo { takedmg, death, aggro }

	public SoundPrefab takeDmg;
	public SoundPrefab death;
	public SoundPrefab aggro;
}
