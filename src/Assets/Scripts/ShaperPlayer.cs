/*
 * Player variant whose skill bar is set by stance rather than by gear. On Awake it claims every
 * child skill, enters stance 0 and refreshes the GUI. ChangeStance later calls SetStance, which
 * swaps in a child set's skills and shows the matching sword or shield. Starting gear is limited
 * to boots, and weapon, armor and trinket pickups are destroyed with a message instead of being
 * used.
 */
using System.Linq;
using NsGear;
using NsMap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NsLevel;
using NsSkill;
using NsStats;
using NsInput;

public class ShaperPlayer : Player
{
    public GameObject sword;
    public GameObject shield;
    public int stanceIndex;

    //stances: 0 = unarmed, 1 = swordsman, 2 = shieldbearer
    protected override void Awake()
    {
        base.Awake();
        // Owners must be set before SetStance copies these skills into the skill list.
        foreach (Skill sk in gameObject.GetComponentsInChildren<Skill>()) //add self as Owner to all skills
        {
            sk.owner = this;
        }
        SetStance(0);
        RefreshGUI();
        skillManager.castFinishedEvent += AddResidualAether;
    }
    public override void InitializeGear()
    {
        // Only Boots prefabs pass this filter before the base class sets up gear.
        gearPrefabs = gearPrefabs.Where(g => g is Boots).ToArray();
        base.InitializeGear();
    }
    public override bool ItemIsUseful(Item i)
    {
        bool shaperWrongItemType = i is Weapon || i is Armor || i is Trinket || i is Boots;
        return base.ItemIsUseful(i) && !shaperWrongItemType;
    }

    void AddResidualAether(Skill sk)
    {
    }
    public void SetStance(int index)
    {
        // Both props start hidden, and the chosen stance re-enables one only after its skill-set
        // child is found. An index other than 0, 1 or 2 leaves both hidden and the skills
        // unchanged.
        shield.GetComponent<Renderer>().enabled = false;
        sword.GetComponent<Renderer>().enabled = false;
        stanceIndex = index;
        SkillSetPrefab skillSet = null;
        if (index == 0)
        {
            try {
                skillSet = transform.Find("Unarmed").GetComponent<SkillSetPrefab>();
            }
            catch { Debug.Log("Failed to get skills.."); }
        }
            
        if (index == 1)
        {
            try
            {
                skillSet = transform.Find("Sword").GetComponent<SkillSetPrefab>();
                sword.GetComponent<Renderer>().enabled = true;
            }
            catch { Debug.Log("Failed to get skills.."); }
        }
            
        if (index == 2)
        {
            try
            {
                skillSet = transform.Find("Shield").GetComponent<SkillSetPrefab>();
                shield.GetComponent<Renderer>().enabled = true;
            }
            catch { Debug.Log("Failed to get skills.."); }
        }
        // Skills fill slots 0..n-1 in component order. Slots past n keep their old skills, and
        // skillList needs at least n slots. If the child was missing, the exception was logged and
        // the list is untouched, but stanceIndex has already been updated.
        if(skillSet)
        {
            Skill[] skills = skillSet.getSkills;
            for (int i = 0; i < skills.Length; i++)
            {
                skillManager.skillList[i] = skills[i];
            }
        }
    }

    protected override void TryInteracting(InteractableObject nearestInta)
    {
        if (EInput.GetButtonDown(enButton.interact))
        {
            // interactEvent fires only for interactions that are allowed to go ahead.
            if (!(nearestInta is Weapon) && !(nearestInta is Armor) && !(nearestInta is Trinket))
            {
                nearestInta.Interact(this);
                if(interactEvent != null)
                    interactEvent(nearestInta);
            }
            else
            {
                Destroy(nearestInta.gameObject);
                FloatingText.NonDamageText("Already got all the gear I need", pos, 30, 1, true, true, 2.0f);
            }   
        }
    }
}
