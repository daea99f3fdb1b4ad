/*
 * Registry singleton that merges the configured item, buff, entity and enchant sets into
 * name-deduplicated arrays, assigns integer IDs and looks objects up by ID. Each Set*IDs method
 * first calls GetLastIDAndRemoveDoubles, which resets repeated IDs to 0 and returns the highest ID
 * left. It then walks the same objects again and numbers every one still at 0. Both passes see the
 * same object references, so the reset in the first pass is what lets the second pass renumber
 * duplicates. Every lookup rebuilds its whole array.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IDManager : Singleton<IDManager>
{
    public NsGear.ItemSetPrefab[] itemSets;
    public NsGear.BuffSetPrefab[] buffSets;
    public EntitySet[] entitySets;

    public NsGear.EnchantSet[] enchantSets;

    /// <summary>
    /// Walks itemSets in order and keeps the first item seen for each itemName, so a later item
    /// with the same name gets no ID and cannot be looked up.
    /// </summary>
    public NsGear.Item[] AllItems()
    {
        List<NsGear.Item> items = new List<NsGear.Item>();

        foreach (var set in itemSets)
        {
            foreach (var item in set.items)
            {
                if (items.Select(n => n.itemName).Contains(item.itemName)) continue;
                items.Add(item);
            }
        }
        return items.ToArray();
    }
    public void SetItemIDs()
    {
        // Example: IDs 3, 5, 3, 0 in AllItems order. The second 3 is reset and 5 is returned, so
        // the loop below gives that item 6 and the last item 7.
        int id = GetLastIDAndRemoveDoubles(AllItems());

        foreach (var item in AllItems())
        {
            if (item.itemID == 0)
            {
                id++;
                item.itemID = id;
            }
        }
    }
    public NsGear.Item GetItemById(int id)
    {
        foreach (var item in AllItems())
        {
            if (item.itemID == id) return item;
        }

        return null;
    }

    public BuyableBuffPrefab[] AllBuffs()
    {
        List<BuyableBuffPrefab> buffs = new List<BuyableBuffPrefab>();

        foreach (var set in buffSets)
        {
            foreach (var buff in set.buffs)
            {
                if (buffs.Select(n => n.name).Contains(buff.name)) continue;
                buffs.Add(buff);
            }
        }
        return buffs.ToArray();
    }
    public void SetBuffIDs()
    {
        int id = GetLastIDAndRemoveDoubles(AllBuffs());

        foreach (var buff in AllBuffs())
        {
            if (buff.ID == 0)
            {
                id++;
                buff.ID = id;
            }
        }
    }
    /// <summary>
    /// Matches on buffId rather than the ID field written by SetBuffIDs, and returns the wrapped
    /// buff, not the prefab.
    /// </summary>
    public Buff GetBuffById(int id)
    {
        foreach (var buff in AllBuffs())
        {
            if (buff.buffId == id) return buff.buff;
        }

        return null;
    }

    /// <summary>
    /// Unlike AllItems and AllBuffs, this skips null entries, both in each set and among the names
    /// already collected.
    /// </summary>
    public Entity[] AllEntities()
    {
        List<Entity> enemies = new List<Entity>();

        foreach (var set in entitySets)
        {
            foreach (var enemy in set.entities.Where(n => n != null))
            {
                if (enemies.Where(n => n != null).Select(n => n.name).Contains(enemy.name)) continue;
                enemies.Add(enemy);
            }
        }
        return enemies.ToArray();
    }
    public void SetEntityIDs()
    {
        int id = GetLastIDAndRemoveDoubles(AllEntities());

        foreach (var item in AllEntities())
        {
            if (item.ID == 0)
            {
                id++;
                item.ID = id;
            }
        }
    }
    public Entity GetEntityByID(int id)
    {
        foreach (var item in AllEntities())
        {
            if (item.ID == id) return item;
        }
        

        return null;
    }

    public NsGear.Enchant[] AllEnchants()
    {
        List<NsGear.Enchant> enchants = new List<NsGear.Enchant>();

        foreach (var set in enchantSets)
        {
            foreach (var enchant in set.enchants.Where(n => n != null))
            {
                if (enchants.Where(n => n != null).Select(n => n.name).Contains(enchant.name)) continue;
                enchants.Add(enchant);
            }
        }
        return enchants.ToArray();
    }
    public void SetEnchantIDs()
    {
        int id = GetLastIDAndRemoveDoubles(AllEnchants());

        foreach (var item in AllEnchants())
        {
            if (item.ID == 0)
            {
                id++;
                item.ID = id;
            }
        }
    }
    public NsGear.Enchant GetEnchantByID(int id)
    {
        foreach (var item in AllEnchants())
        {
            if (item.ID == id) return item;
        }


        return null;
    }
    /// <summary>
    /// Linear search over any IHasID array; returns default(T), null for reference types, when no
    /// object has the ID.
    /// </summary>
    private T GetObjectByID<T>(int id, T[] objects) where T : IHasID
    {
        foreach (var o in objects)
        {
            if (o.ID == id) return o;
        }
        return default(T);
    }

    /// <summary>
    /// ID 0 means unassigned and never counts as a duplicate. The first holder of a non-zero ID
    /// keeps it, and each later holder is logged and reset to 0. An empty array returns 0.
    /// </summary>
    private int GetLastIDAndRemoveDoubles(IHasID[] items)
    {
        int lastID = 0;

        List<int> ids = new List<int>();

        foreach (var item in items)
        {
            if (item.ID != 0 && ids.Contains(item.ID))
            {
                Debug.Log("Duplicate ID found: " + item.ID);
                item.ID = 0;
                continue;
            }

            ids.Add(item.ID);

            if (item.ID > lastID) lastID = item.ID;
        }
        return lastID;
    }
}
