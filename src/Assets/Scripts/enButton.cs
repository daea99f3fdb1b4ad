namespace NsInput
{
	/// <summary>The game's logical buttons, read through EInput.</summary>
	public enum enButton { cancel, submit, inventory, healthPotion, weaponSwitch, interact, map, menu, screenShot }
}
