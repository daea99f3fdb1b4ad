/*
 * Head-slot gear with a default item name, both set in the constructor.
 */
namespace NsGear
{
  public class Helmet : Gear
  {
    public Helmet()
    {
      itemName = "Helmet";
      gearSlot = enGearSlot.head;
    }
  }
}
