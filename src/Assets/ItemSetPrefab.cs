/*
 * Picks a random subset of items that survive a per-item rarity roll, always putting alwaysItems
 * first, and can spread the picks across gear slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NsGear
{
    public class ItemSetPrefab : MonoBehaviour
    {
        public Item[] alwaysItems;
        public Item[] items;

        public Item[] PickRandomItems(int amount, bool balanceSlots = true)
        {
            if (balanceSlots)
            {
                List<Item> list = new List<Item>();

                // ToList fixes the rarity roll once for the whole loop; an item with rarity 3
                // passes when Random.value exceeds 0.3.
                IEnumerable<Item> availableItems = items.Where(i => i.rarity / 10f < Random.value).ToList();

                int[] slotCounts = new int[System.Enum.GetValues(typeof(enGearSlot)).Length];

                while (list.Count() < Mathf.Min(amount, availableItems.Count()))
                {
                    // Lowest score wins. Each earlier pick in a slot adds 0.3 to the scores of
                    // that slot's remaining items, so a slot with two picks is pushed up by 0.6.
                    IEnumerable<Item> itemgroup = availableItems.Where(i => !list.Contains(i)).Select(i => new { i = i, r = Random.value + 0.3f * slotCounts[(int)i.gearSlot] }).OrderBy(a => a.r).Select(a => a.i);

                    if (itemgroup.Count() == 0) break;

                    Item item = itemgroup.First();

                    list.Add(item);
                    slotCounts[(int)item.gearSlot]++;
                }

                return alwaysItems.Concat(list).ToArray();
            }

            IEnumerable<Item> itemgroup2 = items.Where(i => i.rarity / 10f < Random.value).Select(i => new { i = i, r = Random.value }).OrderByDescending(a => a.r).Select(a => a.i);
            IEnumerable<Item> itemList = itemgroup2.Take(Mathf.Min(amount, itemgroup2.Count()));
            return alwaysItems.Concat(itemList).ToArray();
        }
    }
}
