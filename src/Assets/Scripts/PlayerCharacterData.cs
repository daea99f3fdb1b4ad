/*
 * Snapshot of a player for saving: worn and carried items as ItemData, shrine buff IDs, the
 * largest health-potion stack, loot and level. The empty constructor lets serializers create
 * instances. On any exception the Player constructor logs and keeps the fields it set before the
 * failure.
 */
using NsGear;
using NsLevel;
using NsPlayer;
using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class PlayerCharacterData
{
    public ItemData[] equippedItemIds;
    public ItemData[] inventoryItemIds;
    public int[] buffs;
    public Loot loots;
    public int healthPotionAmount;
    public int level;

    public PlayerCharacterData()
    {

    }

    public PlayerCharacterData(Player pl)
    {
        try
        {
            // Where(g => g) uses Unity's object truth test, which drops empty or destroyed slots
            // before conversion.
            equippedItemIds = pl.gearManager.equippedGear.Where(g => g).Select(g => new ItemData(g)).ToArray();
            inventoryItemIds = pl.gearManager.inventoryItems.Where(g => g).Select(g => new ItemData(g)).ToArray();
            buffs = pl.buffManager.buffList.Where(b => b.isShrineBuff && b.buffId > 0).Select(b => b.buffId).ToArray();
            healthPotionAmount = 0;
            // Non-consumables become null and are filtered out. Only the single largest stack is
            // kept, e.g. stacks of 3 and 5 save 5, not 8.
            var potions = pl.gearManager.inventoryItems.Select(i => i as ConsumableItem).Where(h => h && h.isHealthPotion);
            if (potions.Count() > 0)
            {
                var bestPotion = potions.OrderByDescending(h => h.stacks).First();
                healthPotionAmount = bestPotion.stacks;
            }
            // Loot is a struct, so this stores a copy.
            loots = pl.loot;
            level = pl.playerLevel;
        }
        catch
        {
            //save failed
            Debug.Log("Error creating player character save data");
        }
    }
}
