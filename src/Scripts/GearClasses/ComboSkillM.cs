/*
 * Picks a combo skill for a weapon and armor pairing from the ComboSkillHelper children of a
 * single persistent ComboSkillM object. The static inst accessor finds the scene instance on first
 * use. Awake keeps that instance across scene loads and destroys any other copy. GetComboSkill
 * scans the helpers for an exact weapon and armor match, and falls back to a weapon-only backup
 * helper when there is none.
 */
using NsGear;
using NsSkill;
using UnityEngine;

/// <summary>
///     Combo skill!
/// </summary>
public class ComboSkillM : MonoBehaviour
{
    private static ComboSkillM Instance;

    public static ComboSkillM inst
    {
        get
        {
            // If the singleton inst has not been set then...
            if (!Instance)
            {
                // Set the singleton to the instance of the class.  Find anywhere in the game.
                Instance = FindObjectOfType<ComboSkillM>();
            }
            return Instance;
        }
    }

    private void Awake()
    {
        // inst resolves through FindObjectOfType, so when several copies exist only the one it
        // returns survives; the others are destroyed a moment later.
        if (inst == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject, 0.01f);
        }
    }

    public static Skill GetComboSkill(Weapon.enWeaponType weaponType, Armor.enArmorType armorType)
    {
        Skill backUp = null;
        // An exact match returns at once. Otherwise, the last helper seen with the same weapon
        // type and isBackUp set becomes the backup.
        foreach (ComboSkillHelper helper in inst.GetComponentsInChildren<ComboSkillHelper>())
        {
            if (helper.weaponType == weaponType && helper.armorType == armorType)
            {
                // The helper's whole GameObject is cloned, so the caller gets a fresh Skill
                // instead of the shared child.
                GameObject myCS = Instantiate(helper.gameObject);
                return (Skill)myCS.GetComponent(typeof(Skill));
            }

            if (helper.weaponType == weaponType && helper.isBackUp)
            {
                backUp = (Skill)helper.GetComponent(typeof(Skill));
            }
        }

        Debug.LogWarning("Combo skill for " + weaponType + " " +
                         armorType + " not found!");
        if (backUp != null)
        {
            // backUp is a component, and Instantiate on a component clones its whole GameObject.
            // With no exact match and no backup, the method returns null.
            GameObject bu = Instantiate(backUp).gameObject;
            return bu.GetComponent<Skill>();
        }
        return null;
    }
}
