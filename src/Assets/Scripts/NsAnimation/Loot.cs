/*
 * Serializable bundle of reward amounts with helpers that overwrite, add and describe them.
 * Because this is a struct, SetLoot and AddLoot change only the variable they are called on.
 */
using UnityEngine;

[System.Serializable]
public struct Loot
{
	public float money;
    public float essence;
    public float experience;
    public int food;
    
    public Loot(float Money, float Essence = 0, float Experience = 0, int Food = 0)
    {
        money = Money;
        essence = Essence;
        experience = Experience;
        food = Food;
    }
    /// <summary>
    /// Every omitted argument defaults to 0, so fields that are not passed are reset rather than
    /// kept.
    /// </summary>
    public void SetLoot(float Money = 0, float Essence = 0, float Experience = 0, int Food = 0)
    {
        money = Money;
        essence = Essence;
        experience = Experience;
        food = Food;
    }
    public void AddLoot(Loot loot)
    {
        money += loot.money;
        essence += loot.essence;
        experience += loot.experience;
        food += loot.food;
    }
    /// <summary>
    /// Lists only non-zero amounts, truncated toward zero: money 12.7 and food 3 give "Money: 12
    /// Food: 3". Food gets no trailing separator.
    /// </summary>
    public string Description(string separator = " ")
    {
        string str = string.Empty;
        if (money != 0)
        {
            str += "Money: " + ((int)money).ToString() + separator;
        }
        if (essence != 0)
        {
            str += "Essence: " + ((int)essence).ToString() + separator;
        }
        if (experience != 0)
        {
            str += "Experience: " + ((int)experience).ToString() + separator;
        }
        if (food != 0)
        {
            str += "Food: " + food.ToString();
        }
        return str;
    }
}
