/*
 * One-use chest. On the first interaction outside combat it asks every Vendor to check for theft
 * by the opener, spawns a loot item, grants the loot through GameC, plays an effect, and destroys
 * itself after 0.1 seconds. It can optionally hide its meshes first.
 */
using NsGear;
using UnityEngine;
using System.Linq;

namespace NsMap
{
    public class LootChest : InteractableObject
    {
        public bool disableMeshOnDeath = false;
        public GameObject deathEffect;
        bool hasBeenInteractedWith = false;
        public Item[] lootItems;
        public Loot loot;
        #region Functions
        /// <summary>
        /// Runs before serialized data is applied, so a value saved in the inspector replaces this
        /// default.
        /// </summary>
        public LootChest()
        {
            interactionText = "Open Chest";
        }
        #region Interactions
        public override bool CanBeInteractedWith => !GameC.inCombat && !hasBeenInteractedWith;
        public override void Interact(Entity interactor)
        {

            // Opening a chest near an active vendor can turn that vendor hostile.
            foreach (var vendor in FindObjectsOfType<Vendor>())
            {
                vendor.CheckTheft(interactor);
            }
            // Set early, so CanBeInteractedWith is false during the 0.1 seconds before
            // destruction.
            hasBeenInteractedWith = true;
            DropRandomItem();
            GameC.inst.GainLoot(loot);
            if (disableMeshOnDeath)
            {
                foreach (var r in GetComponentsInChildren<MeshRenderer>())
                {
                    r.enabled = false;
                }
            }
            Effect.Create(deathEffect, pos, 0, true);
            Destroy(gameObject, 0.1f);
        }
        #endregion
        void DropRandomItem()
        {
            Item[] actualItems = lootItems.Where(i => i != null).ToArray();
            if (actualItems.Length > 0)
            {
                // Always the first non-null entry. An empty or all-null array spawns nothing.
                Instantiate(actualItems[0], pos, Quaternion.identity);
            }
        }
        #endregion
    }
}
