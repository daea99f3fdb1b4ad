/*
 * Opens a two-part gate when the room it stands in is cleared, by sliding the parts apart in 50
 * steps.
 */
using UnityEngine;
using System.Collections;

public class LevelChangeGate : MonoBehaviour {

	Room room;

	public Transform movingPartRight;

	public Transform movingPartLeft;

	public float amountToMove;

	// Use this for initialization
	void Start () {
		room = Room.RoomContainingPoint(transform.position);
		if (!room)
		{
			Debug.Log("Level change gate was not in any room!");
			// Returning here skips the subscription, so this gate never opens, and the unsubscribe
			// in OnDestroy removes nothing.
			return;
		}
		Room.RoomClear += CheckOpening;
	}
	void OnDestroy()
	{
		Room.RoomClear -= CheckOpening;
	}
	void CheckOpening(Room roomCleared)
	{
		if (room == roomCleared)
			StartCoroutine(OpenCoroutine());
	}
	IEnumerator OpenCoroutine()
	{
		// 50 steps of 0.02 × amountToMove move each part amountToMove in total, over about one
		// second.
		for (int i = 0; i < 50; i++)
		{
			if (movingPartRight)
				movingPartRight.position += Vector3.right * 0.02f * amountToMove;
			if (movingPartLeft)
				movingPartLeft.position -= Vector3.right * 0.02f * amountToMove;
			yield return new WaitForSeconds(0.02f);
		}
	}
}
