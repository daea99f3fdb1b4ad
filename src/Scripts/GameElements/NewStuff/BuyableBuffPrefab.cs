using UnityEngine;

/// <summary>A blessing as an asset: shrines offer these; its ID is the buffId saved with the character.</summary>
public class BuyableBuffPrefab : MonoBehaviour, IHasID
{
	public BuyableBuff buff;
	public int buffId;

	/// <summary>
	/// IHasID reads and writes buffId itself.
	/// </summary>
	public int ID { get { return buffId; } set { buffId = value; } }
}
