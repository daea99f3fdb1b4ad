// Stand-in for the Unity engine: Random, a seeded generator (the same seed gives the same sequence).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed;
		static uint state;

		// As in Unity, each run starts from another seed until the game sets one.
		static Random() { seed = Environment.TickCount; }

		// Setting the seed restarts the sequence.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				// Spread the seed over the bits; xorshift must not start from zero.
				state = (uint)value * 2654435761u ^ 0x9E3779B9u;
				if (state == 0) state = 1;
			}
		}

		// xorshift32
		static uint Next()
		{
			state ^= state << 13;
			state ^= state >> 17;
			state ^= state << 5;
			return state;
		}

		// A number from 0 to 1, both included.
		public static float value { get { return (Next() >> 8) / 16777215f; } }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = value * 2 * Math.PI;
				float r = (float)Math.Sqrt(value);
				return new Vector2(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = value * 2f - 1f;
				double angle = value * 2 * Math.PI;
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Cbrt(value); }
		}
	}
}
