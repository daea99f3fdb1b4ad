// Stand-in for the Unity engine: coroutines and what they wait for (a frame, seconds, the end of the frame, another coroutine).
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		// What the last yield waits for.
		Coroutine nested;
		bool endOfFrame;
		int readyFrame;
		float readyTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// May it go on in the coroutine pass (after Update), or in the end-of-frame pass (after OnGUI)?
		internal bool Ready(bool endOfFramePass)
		{
			if (done || endOfFrame != endOfFramePass) return false;
			if (endOfFrame) return true;
			if (nested != null) return nested.done;
			return Time.frameCount >= readyFrame && Time.time >= readyTime;
		}

		// Runs to the next yield and notes what it waits for: null (or anything else) is the next frame.
		internal void Advance()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { EngineHost.LogException(e); more = false; }
			if (!more) { done = true; return; }
			object wait = routine.Current;
			nested = wait as Coroutine;
			endOfFrame = wait is WaitForEndOfFrame;
			readyFrame = Time.frameCount + 1;
			readyTime = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		// Scaled time, as Time.time counts it.
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
		public WaitForEndOfFrame() { }
	}
}
