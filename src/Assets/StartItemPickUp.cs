/*
 * On Start, every Item component on this object or its children is picked up by Player.inst.
 */
using UnityEngine;

namespace NsGear
{
    public class StartItemPickUp : MonoBehaviour
    {
        private void Start()
        {
            foreach (var item in GetComponentsInChildren<Item>())
            {
                item.PickUp(Player.inst);
            }
        }
    }
}
