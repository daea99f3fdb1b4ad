/*
 * Keeps a game clock that advances only while GameC is not paused, and lets coroutines wait on
 * that clock instead of real time.
 */
using UnityEngine;
using System.Collections;

public sealed class GameTime : MonoBehaviour
{	
	public static float time{get;private set;}

	private static GameTime Instance;
	public static GameTime inst {
		get { if (Instance == null) { Instance = FindObjectOfType (typeof(GameTime)) as GameTime; } return Instance; }
	}

	void Awake()
	{
		if(inst != this)
		{
			Destroy(this);
		}
	}

	void Update()
	{
		if(!GameC.paused) time += Time.deltaTime;
	}

	public static Coroutine WaitGameTime(float waitTime)
	{
		return inst.StartCoroutine(Wait(waitTime));
	}
	/// <summary>
	/// Checked at each frame's end; paused time does not count toward the wait.
	/// </summary>
	static IEnumerator Wait(float waitTime)
	{
		float startTime = time;
		while(time < startTime + waitTime)
			yield return new WaitForEndOfFrame();
	}
}
