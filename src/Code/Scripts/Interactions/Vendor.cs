/*
 * Shop NPC. Start binds its Enemy component to the containing room, replaces the inspector item
 * list with owned instances placed 300 units above it, and rolls enchantments on gear. Interacting
 * opens the shared VendorGUI, and SellItem hands an item from the list to Item.Sell with this
 * vendor as seller. CheckTheft, called when a chest is opened, makes the vendor hostile and gives
 * it aggro on the opener, but only while its room is active and the opener is within 15.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using NsMap;
using NsGear;
using NsGUI;
namespace NsMap
{
    public class Vendor : InteractableObject
    {
        public string talkText = "Talk to ";
        [SerializeField]
        public List<Item> itemList;
        private Timer sayTimer;

        public ShopGUI shopGui;
        public Enemy ent;
        #region Functions
        void Start()
        {
            ent = GetComponent<Enemy>();
            ent.enemyVars.room = Room.RoomContainingPoint(pos);
            Enemy.EnemyAdded(ent, ent.enemyVars.room);
            sayTimer = new Timer(3f, Timer.enTimerType.repeating);

            List<Item> myItems = new System.Collections.Generic.List<Item>();
            // Starts above 1, so the first gear always tries. Each successful enchant lowers the
            // chance by 0.3: 1.1, 0.8, 0.5, 0.2. After four enchanted pieces it is negative and no
            // more are tried.
            float enchantChance = 1.1f;
            foreach (var item in itemList.Where(i => i != null))
            {
                Item myItem = (Item)EInstantiation.Instantiate(item, pos + Vector3.up * 300, Quaternion.identity, "Vendor Items");
                myItem.owner = ent;
                // Copies are owned by the vendor's entity and marked as inventory items, not world
                // items.
                myItem.gearStatus = Item.enGearStatus.inInventory;
                if (myItem is Gear myGear)
                {
                    if (Random.value < enchantChance)
                    {
                        EnchantSet set = GameC.inst.currentLevelSet ? GameC.inst.currentLevelSet.enchantsAvailable : null;
                        if (set)
                        {
                            // The slot value grows with the chapter: chapter 1 gives 2 + 3 = 5.
                            var enchants = set.GetEnchantsForSlot(2 + GameC.inst.chapterIndex * 3, myGear, 3);
                            // The chance only drops when enchants are actually assigned, so a
                            // failed lookup does not use up a roll.
                            if (enchants.Length > 0)
                            {
                                myGear.enchantPrefabs = enchants;
                                enchantChance -= 0.3f;
                            }
                        }
                    }
                }
                myItems.Add(myItem);
            }
            // From here on, itemList holds the instances, and SellItem indexes into this list.
            this.itemList = myItems;
        }

        protected void Update()
        {
            // Greetings stop while the vendor GUI is open or once the vendor is no longer Neutral.
            if (sayTimer.Check && tag == "Neutral" && !VendorGUI.inst.toggledOn && RangeUtils.GetDist(pos, Player.inst.pos, true) < 20)
            {
                string[] sayings = {
                "Hello",
                "Buy something?",
                "Wazzap?",
                "Hey hey\n my my"
                };

                FloatingText.NonDamageText(sayings[ERandom.RandInt(sayings.Length)], ent.pos, 24);
            }
        }
        public void CheckTheft(Entity filthyThief)
        {
            if (ent.enemyVars.room && ent.enemyVars.room.roomIsActive && RangeUtils.GetDist(ent.go, filthyThief.go, true) < 15)
            {
                ent.SetTag("Enemy");
                Enemy.EnemyAdded(ent, ent.enemyVars.room);
                AggroTools.GetAggro(ent, filthyThief);
                FloatingText.NonDamageText("That item is not for sale. You shall pay for it with your life.", ent.pos, 36);
            }
        }
        #region Interaction
        public override void Interact(Entity interactor)
        {
            VendorGUI.inst.Init(interactor, this);
        }
        /// <summary>
        /// Blocked once the vendor has aggro, so a hostile vendor cannot be traded with.
        /// </summary>
        public override bool CanBeInteractedWith => !GameC.inCombat && !ent.enemyVars.aggro && !VendorGUI.inst.toggledOn;

        public override string interactText => $"{pressInteractHotkeyText}{talkText}{(ent ? ent.entityName : "Vendor")}";
        #endregion
        public void SellItem(Entity buyer, int index)
        {
            // A null or destroyed entry logs a message and returns. An index outside the list
            // still throws.
            if (!itemList[index])
            {
                Debug.Log("Vendor item doesnt exist for whatever reason..");
                return;
            }
            itemList[index].Sell(buyer, ent);
        }
        #endregion
    }
}
