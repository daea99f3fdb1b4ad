/*
 * Armor gear that defaults to the armor slot and the right-shoulder attach point, and carries a
 * heavy or light armor type.
 */
namespace NsGear
{
  public class Armor : Gear
  {
    public enum enArmorType { heavy = 1, light = 2 }
    public Armor.enArmorType armorType;

    public Armor()
    {
      itemName = "Basic Armor";

      gearSlot = enGearSlot.armor;

      attachPoint = enAttach.shoulderRight;
    }
  }
}
