/*
 * A doorway between rooms. Its particle colour shows whether it leads anywhere and whether its
 * room can be left, and it is refreshed every two seconds. When the player touches it while the
 * room can be left, the player is moved to the paired waypoint, the target room is entered and
 * this room is left. ConnectWayPoints links a pair in both directions. UpdatePrefab replaces this
 * object with another prefab, keeping its slot index and its link.
 */
using UnityEngine;
public class Waypoint : MonoBehaviour {
	
	public Waypoint targetWayPoint;
	
	private float enterTime;
	public float enterDelay;
	public Room room;
	public Color psColorUnvisited;
	public Color psColorVisited;
	public Color psColorCantLeave;
	public  Color PsColorUnConnected ;

	public ParticleSystem ps;

	public Timer checkTimer;

	public int index;

	/// <summary>
	/// This is shared by all waypoints, so the target's own trigger cannot send the player straight
	/// back within enterDelay.
	/// </summary>
	static float lastEnterTime;

	
	void Awake() {
		
		ps = GetComponentInChildren<ParticleSystem>();
		
		checkTimer = new Timer(2.0f, Timer.enTimerType.repeating, true, true, false);
		
		SetPsColor();
		
		// This is set in Awake, so it replaces any value set in the inspector.
		enterDelay = 0.7f;
		
	}

	void Start () {
		
		if(!room) {
			Debug.LogWarning("Waypoint is not child of a room!");
		}
		
		if(!ps) return;
		
		if(room && !room.roomIsActive) {
			ps.enableEmission = false;
		}
		if(!targetWayPoint) {
			ps.enableEmission = false;
			
			// hack to make way points 
			// rendered objects the children
			foreach(Renderer r in GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
		}
	}
	
	void Update () {
		
		if(checkTimer.Check) {
			SetPsColor();
		}
	}
	
	public void SetPsColor() {
		
		if(!ps) return;
		
		if(targetWayPoint) {
			
			// room must be set whenever there is a target. Emission follows whether this room is
			// active.
			ps.enableEmission = room.roomIsActive;
				
			if(room.canLeave){
				if(targetWayPoint.room.visited) {
					ps.startColor = psColorVisited;
				}
				else {
					ps.startColor = psColorUnvisited;
				}
			}
			else {
				ps.startColor = psColorCantLeave;
			}
		}
		else {
			ps.enableEmission = false;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "Player" &&  GameTime.time - lastEnterTime > enterDelay && room.canLeave && targetWayPoint) {
			
			lastEnterTime = GameTime.time;
			
			// The player is placed 0.1 above the target waypoint.
			other.transform.position = targetWayPoint.transform.position + Vector3.up * 0.1f;
			targetWayPoint.room.EnterRoom();
			room.LeaveRoom();
			CameraControl.MoveCloserToPlayer();
			
			SoundManager.PlaySound(DefaultStuff.inst.sounds.wayPoint);

		}
	}
	
	public static void ConnectWayPoints(Waypoint wp1, Waypoint wp2) {
		wp1.targetWayPoint = wp2;
		wp2.targetWayPoint = wp1;
	}

	public void UpdatePrefab(GameObject wpPrefab) {

		// Only indices 0 to 3 are valid slots in room.wayPoints.
		if(index < 0 || index > 3) {
			return;
		}

		// The object is replaced only when its name differs from the prefab's name.
		if(name != wpPrefab.name) {
			
			GameObject newObj = Instantiate(wpPrefab);
			newObj.transform.position = transform.position;
			newObj.transform.rotation = transform.rotation;
			newObj.transform.parent = transform.parent;
			
			Waypoint comp = newObj.GetComponent<Waypoint>();
			comp.room = room;
			room.wayPoints[index] = comp;
			comp.index = index;

			if(targetWayPoint) {
				// Relinking both ends makes the partner point at the new object instead of this
				// one.
				ConnectWayPoints(comp, targetWayPoint);
			}

			// The destroy is deferred, so the setup above completes first.
			Destroy(gameObject);
		}
	}

	void OnDrawGizmos() {
		Gizmos.DrawSphere(transform.position + Vector3.up * 5, 1.0f);
	}
}
