namespace NsGear
{
	/// <summary>Equipment slots; none (0) for items that are not gear, such as consumables.</summary>
	public enum enGearSlot { none, weapon, armor, trinket, shrine, boots, head, shield }
}
