/*
 * A bounded value with min, max and a lower cap, currentMax, that losses pull down so that only
 * part of what was lost can be regained.
 */
using UnityEngine;

public class Resource {

	public string name 					{get; protected set;}
	public float min 						{get; protected set;}
	public float max 						{get; protected set;}
	public float restorableMissingAmount 	{get; protected set;}
	public float currentMax 				{get; protected set;}
	public float startingAmount					{get; protected set;}
	
	[SerializeField]
	public float amount						{get; protected set;}

	public Color UIPrimaryColor				        {get; protected set;}

	public Resource()
	{
		name = "Unnamed resource";
		min = 0;
		max = 1;
		currentMax = 1;
		amount = 1;
	}
	
	public Resource(float Max, float RestorableMissingAmount = 1f)
	{
		name = "Unnamed resource";
		min = 0;
		max = Max;
		currentMax = Max;
		amount = Max;
		restorableMissingAmount = RestorableMissingAmount;
	}
	
	public Resource(string Name, float Max, bool startWithMax = true, float Min = 0, float StartingAmount = 0)
	{
		name = Name;
		min = Min;
		max = Max;
		// This constructor leaves restorableMissingAmount at 0, so any loss drops currentMax to
		// the new amount.
		startingAmount = startWithMax ? max : StartingAmount;
		currentMax = max;
		amount = startingAmount;
	}
	public void SetMax(float value, bool setAmountToMax = true)
	{
		// currentMax is not changed, so the amount set here can exceed it until the next Add or
		// Set clamps it.
		max = value;
		if (setAmountToMax)
			amount = max;
	}
	public virtual void Add(float Amount)
	{
		// Example: max 100, restorable 0.2, amount 100. Add(-50) gives amount 50 and currentMax
		// min(100, 50 + 20) = 70, so healing then stops at 70.
		amount = Mathf.Clamp(amount + Amount, min, Mathf.Min( currentMax, max));
		if (Amount < 0)
		{
            currentMax = Mathf.Min(currentMax, amount + restorableMissingAmount * max);
		}
	}
	 
	public virtual void Set(float value, bool currentMaxToo = false)
	{
		if (currentMaxToo) 
        {
            currentMax = value; 
			amount = value;
		}
		else
		{
            if (value < amount)
                currentMax = Mathf.Min(currentMax, value + restorableMissingAmount * max);
            amount = Mathf.Clamp(value, min, Mathf.Min(currentMax, max));
		}
	}
	public void AddRestorableAmount(float Amount)
	{
		// Raises the cap back toward max and keeps it within min and max.
		currentMax = Mathf.Clamp(currentMax + Amount, min,max);
	}
	
    public float AmountPercentage {
        get { return (amount - min) / (max - min); }
    }
    public float AmountMissingPercentage 
    {
        get { return 1f-AmountPercentage; }
    }

    /// <summary>
    /// Lets a Resource be compared as its amount, as in health &lt;= 0.
    /// </summary>
    public static implicit operator float(Resource a)
    {
        return a.amount;
    }
}
