// Stand-in for the Unity engine: Cursor, whether the mouse cursor is shown.
namespace UnityEngine
{
	public static class Cursor
	{
		/// <summary>
		/// Only stored here; Unity also shows or hides the cursor.
		/// </summary>
		public static bool visible { get; set; } = true;
	}
}
