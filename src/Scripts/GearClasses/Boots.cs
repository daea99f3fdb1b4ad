/*
 * Boots gear whose slot is set to boots in the constructor and set again after base Awake.
 */
namespace NsGear
{
  public class Boots : Gear
  {
    public Boots()
    {
      itemName = "Boots";
      descriptionText = "Feet warmers";
      this.gearSlot = enGearSlot.boots;
    }

    protected override void Awake()
    {
      base.Awake();
      // Reassigned after base.Awake so that boots is the final slot value, whatever base.Awake
      // does.
      this.gearSlot = enGearSlot.boots;
    }

  }
}
