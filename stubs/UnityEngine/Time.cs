// Stand-in for the Unity engine: Time, advanced by a fixed step each frame.
namespace UnityEngine
{
	public static class Time
	{
		// One frame is 1/30 s of real time.
		internal const float step = 1f / 30f;
		internal static int frameCount;

		public static float deltaTime { get { return step * timeScale; } }
		// Scaled time since the start (the sum of deltaTime).
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void NextFrame()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			frameCount = 0;
			time = 0f;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
