// Stand-in for the Unity engine: the small enums the game names (Space, WrapMode, TextAnchor).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}

	public enum WrapMode
	{
		Loop = 2,
	}

	public enum TextAnchor
	{
		MiddleCenter = 4,
		LowerRight = 8,
	}
}
