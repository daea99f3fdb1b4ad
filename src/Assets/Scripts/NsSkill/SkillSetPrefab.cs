/*
 * Names a skill set and returns the Skill components on its own GameObject, fetched again on each
 * read; ShaperPlayer copies them into skill slots in this order.
 */
using UnityEngine;

namespace NsSkill
{
    public class SkillSetPrefab : MonoBehaviour
    {
        public string setName;

        public Skill[] getSkills
        {
            get
            {
                return transform.GetComponents<Skill>();
            }
        }
    }
}
