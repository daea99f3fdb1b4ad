using System;

/// <summary>
/// Eight multipliers (1 = no change), one for each enBuffMod, in the order of the constructor:
/// speed, healthReg, manaReg, dmgDone, dmgTaken, manaCost, castSpeed, coolDownRate.
/// </summary>
[Serializable]
public class BuffModifiers
{
	public float speed = 1;
	public float healthReg = 1;
	public float manaReg = 1;
	public float dmgDone = 1;
	public float dmgTaken = 1;
	public float manaCost = 1;
	public float castSpeed = 1;
	public float coolDownRate = 1;

	public BuffModifiers(float Speed, float HealthReg, float ManaReg, float DmgDone, float DmgTaken, float ManaCost, float CastSpeed, float CoolDownRate)
	{
		speed = Speed;
		healthReg = HealthReg;
		manaReg = ManaReg;
		dmgDone = DmgDone;
		dmgTaken = DmgTaken;
		manaCost = ManaCost;
		castSpeed = CastSpeed;
		coolDownRate = CoolDownRate;
	}
}
