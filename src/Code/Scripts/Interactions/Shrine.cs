/*
 * Shrine that, at Start, turns its buff prefabs into permanent buyable buffs and drops null gear
 * entries. If a blessing prefab is set, it spawns one GreaterBlessingObject per gear on an arc 4
 * units around itself. Interacting outside combat opens the shared ShrineGUIn for the interactor.
 * While that GUI is shown, both this shrine and its blessing objects refuse interaction.
 */
using UnityEngine;
using System.Linq;
using NsGear;
using NsGUI;
namespace NsMap
{
    public class Shrine : InteractableObject
    {
        public string talkText = "Contact the Dragon";
        public BuyableBuffPrefab[] buffPrefabs;
        public ShrineGear[] shrineGears;
        [HideInInspector]
        public BuyableBuff[] buyableBuffs;
        private ShrineGUI shrineGui;
        public GreaterBlessingObject shrineGearObjPrefab;
        private bool greaterBlessingThingShown = false;
        #region Functions
        void Start()
        {

            //? Set permanents
            System.Collections.Generic.List<BuyableBuff> buffList = new System.Collections.Generic.List<BuyableBuff>();
            // Prefabs without a buff are skipped, so buyableBuffs can be shorter than buffPrefabs.
            foreach (BuyableBuffPrefab item in buffPrefabs.Where(bb => bb != null && bb.buff != null))
            {
                BuyableBuff buff = item.buff;
                // Each buff is marked permanent, takes its prefab's id, and has its own buffMods
                // applied as modifiers.
                buff.permanent = true;
                buff.buffId = item.buffId;
                buff.SetModifiers(buff.buffMods);
                buffList.Add(buff);
            }
            buyableBuffs = buffList.ToArray();

            shrineGears = shrineGears.Where(g => g != null).ToArray();

            if (shrineGearObjPrefab)
            {
                for (int i = 0; i < shrineGears.Length; i++)
                {
                    // The angle is 30 + 340*i/n degrees using integer division. With 3 gears this
                    // gives 30, 143 and 256, with the objects 4 units from the shrine.
                    Vector3 iconPos = VectorUtility.EulerToDir(new Vector3(0, 30 + (340 * i) / shrineGears.Length, 0)) * 4 + pos;
                    GreaterBlessingObject blessingObject = Instantiate(shrineGearObjPrefab.gameObject, iconPos, Quaternion.identity).GetComponent<GreaterBlessingObject>();
                    blessingObject.greaterBlessing = shrineGears[i];

                    // Parented while keeping world position, so the icons follow the shrine
                    // afterwards.
                    blessingObject.transform.SetParent(transform, true);
                }
            }
        }
        #region Interactions
        public override void Interact(Entity interactor)
        {
            ShrineGUIn.inst.Init(interactor, this);
        }
        public override bool CanBeInteractedWith
        {
            get
            {
                return !GameC.inCombat && !ShrineGUIn.inst.toggledOn;
            }
        }

        public override string interactText
        {
            get
            {
                return pressInteractHotkeyText + talkText;
            }
        }
        #endregion
        #endregion
    }
}
