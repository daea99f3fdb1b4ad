using UnityEngine;

namespace NsGear
{
  public class ShrineGear : Gear
  {
    public ShrineGear()
    {
      itemName = "Shrine Blessing";
      gearSlot = enGearSlot.shrine;
    }

    protected override void Awake()
    {
      base.Awake();

      // Uses the child named "Attach"; null when there is none.
      effectAttach = transform.Find("Attach");
      attachPoint = enAttach.origin;
    }

    /// <summary>
    /// Override the removal of the gear to NOT move the gear, incase
    /// for some reason it gets removed from combat during gameplay.
    /// </summary>

    public override void UnEquip()
    {
      SetBuffsFromThisGear(false);
      if(skill) skill.Interrupt();
      // Unlike other gear, it is dropped and then destroyed instead of being kept.
      Drop();
      Destroy(gameObject);
    }
  }
}
