using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NsGear
{
    /// <summary>
    ///     A collection of enchants that can be applied.
    /// </summary>
    public class EnchantSet : MonoBehaviour
    {
        public Enchant[] enchants;

        /// <summary>
        ///     A way to call upon enchants for a specific power amount.
        /// </summary>
        public Enchant[] GetEnchantsForSlot(int powerAmount, Gear g, int maxAmount = 2)
        {
            var enchantsToReturn = new List<Enchant>();

            // Candidates must fit the power budget and the gear. The random order is biased 0.1
            // per power point toward stronger enchants.
            var enchantsConsidered = enchants.Where(e => e.enchantPower <= powerAmount).Where(e => e.UseAllowed(g))
                .OrderBy(e => Random.value - e.enchantPower * 0.1f).ToArray();

            var remainingPower = powerAmount;

            var chanceToAddMoreEnchants = 1.1f; // We start with an enchantment always added to the gear.

            for (var i = 0; i < maxAmount; i++)
            {
                if (enchantsConsidered.Length > 0 && Random.value < chanceToAddMoreEnchants)
                {
                    // With maxAmount 2 the chance goes 1.1, then 0.5, so a second enchant lands
                    // about half the time.
                    chanceToAddMoreEnchants -= 1.2f / maxAmount;
                    // The first candidate's power is spent from the budget.
                    remainingPower -= enchantsConsidered[0].enchantPower;
                    enchantsToReturn.Add(enchantsConsidered.First());
                    // Later picks must fit the leftover power and must not repeat. An empty list
                    // ends the loop. If nothing fits at the start, an empty array is returned.
                    enchantsConsidered = enchantsConsidered.Where(e => e.enchantPower <= remainingPower &&
                                                                       !enchantsToReturn.Contains(e)).ToArray();
                }
                else
                {
                    break;
                }
            }

            return enchantsToReturn.ToArray();
        }
    }
}
