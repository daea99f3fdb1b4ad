/*
 * Spawns one enemy in the room that contains this object, once that room has been entered, the
 * room is active and the delay timer started on entry reports done. It then calls CanLeaveCheck
 * and stops child particle emission.
 */
using UnityEngine;

namespace NsMap
{
	public class NemesisSpawner : MonoBehaviour
	{
		public Enemy enemyPrefab;

		public float spawnDelay 				= 15;
		Timer spawnTimer;

		bool alreadySpawned;

		Room room;

		void Awake ()
		{
			spawnTimer = new Timer (spawnDelay, Timer.enTimerType.oneShot, false, true, false);

			Room.RoomEnter += new Delegates.RoomEvent (RoomEnter);
			room = Room.RoomContainingPoint (transform.position);
		}

		void RoomEnter (Room enteredRoom)
		{
			if (room != enteredRoom)
				return;

			spawnTimer.Start (-1, true);
		}

		void OnDestroy ()
		{
			// Unsubscribes so the static RoomEnter event stops calling a destroyed object.
			Room.RoomEnter -= new Delegates.RoomEvent (RoomEnter);
		}

		void Update ()
		{
			if (!alreadySpawned && room && room.roomIsActive && spawnTimer.Check)
			{
				alreadySpawned 			= true;
				Enemy.Spawn (enemyPrefab, transform.position, Quaternion.identity, room);
				room.CanLeaveCheck ();
				
				foreach (var p in GetComponentsInChildren <ParticleSystem> ())
					p.enableEmission 	= false;
			}
		}
	}
}
