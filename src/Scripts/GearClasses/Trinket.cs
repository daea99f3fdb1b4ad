/*
 * Trinket gear that attaches at the trinket point and sets its slot to trinket after base Awake
 * runs.
 */
namespace NsGear
{
  public class Trinket : Gear
  {
    public Trinket()
    {
      itemName = "Mystic Trinket";
      attachPoint = enAttach.trinket;
    }

    protected override void Awake()
    {
      base.Awake();
      gearSlot = enGearSlot.trinket;
    }
  }
}
