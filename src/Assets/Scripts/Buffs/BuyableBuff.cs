using System;

/// <summary>A shrine's blessing, bought for essence: a permanent modifier buff.</summary>
[Serializable]
public class BuyableBuff : Buff
{
	public string buffName;
	public float worth;
	public BuffModifiers buffMods;

	public override void Init()
	{
		permanent = true;
		SetModifiers(buffMods);
		base.Init();
	}
}
