/// <summary>Factors applied to the loot the player gains (GameC.GainLoot).</summary>
[System.Serializable]
public class LootGainMultipliers
{
	/// <summary>
	/// 1 leaves a gain unchanged and 2 doubles it.
	/// </summary>
	public float money = 1;
	public float essence = 1;
	public float experience = 1;
	public float food = 1;
}
