using UnityEngine;

namespace NsInput
{
	/// <summary>
	/// Reads the game's logical buttons from the Input Manager, where each is the button of the same name
	/// with a capital first letter: "Cancel", "Submit", "Inventory", "HealthPotion", "WeaponSwitch",
	/// "Interact", "Map", "Menu", "ScreenShot"; the Input Manager maps them to any device.
	/// </summary>
	public static class EInput
	{
		public static bool GetButton(enButton button)
		{
			return Input.GetButton(ButtonName(button));
		}

		public static bool GetButtonDown(enButton button)
		{
			return Input.GetButtonDown(ButtonName(button));
		}

		private static string ButtonName(enButton button)
		{
			string name = button.ToString();
			return char.ToUpper(name[0]) + name.Substring(1);
		}
	}
}
