using UnityEngine;

/// <summary>
/// A countdown read through Check. A repeating timer (the default) is true once per interval and then
/// restarts itself; one never started is true at once and starts. A one-shot timer is true when never
/// started and stays true once its time has run out (a cooldown). It counts GameTime, which stops while
/// the game is paused, when asked to; otherwise Time.time.
/// </summary>
public class Timer
{
	public enum enTimerType { oneShot, repeating }

	public float interval { get; private set; }

	private enTimerType type;
	private bool gameTime;
	private bool stopsWhenDone;
	private bool started;
	private float startTime;

	/// <param name="startNow">start counting at once instead of at the first Check or Start</param>
	/// <param name="gameTime">count GameTime instead of Time.time</param>
	/// <param name="stopsWhenDone">stop running as soon as the time is up, not when Check sees it</param>
	public Timer(float interval = 0, enTimerType type = enTimerType.repeating, bool startNow = false, bool gameTime = false, bool stopsWhenDone = false)
	{
		this.interval = interval;
		this.type = type;
		this.gameTime = gameTime;
		this.stopsWhenDone = stopsWhenDone;
		if (startNow)
			Start();
	}

	private float now { get { return gameTime ? GameTime.time : Time.time; } }

	private bool timeUp { get { return now - startTime >= interval; } }

	/// <summary>Started and not stopped (nor run out, for a timer that stops when done).</summary>
	public bool running { get { return started && !(stopsWhenDone && timeUp); } }

	public bool Check {
		get {
			if (running && !timeUp)
				return false;
			if (type == enTimerType.repeating)
				Start();
			else
				started = false;
			return true;
		}
	}

	public float TimeRemaining { get { return running ? Mathf.Max(0, interval - (now - startTime)) : 0; } }

	/// <summary>1 when just started, down to 0 when the time is up.</summary>
	public float TimeRemainingPerc { get { return interval > 0 ? TimeRemaining / interval : 0; } }

	/// <summary>Starts (or restarts) counting; a negative interval keeps the current one.</summary>
	public void Start(float newInterval = -1, bool inGameTime = false)
	{
		if (newInterval >= 0)
			interval = newInterval;
		if (inGameTime)
			gameTime = true;
		startTime = now;
		started = true;
	}

	public void Stop()
	{
		started = false;
	}

	public void SetInterval(float newInterval)
	{
		interval = newInterval;
	}
}
