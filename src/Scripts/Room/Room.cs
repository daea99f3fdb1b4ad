/*
 * Init spawns and gathers the room's enemies, totals their loot, marks a boss room, and hides the
 * room's content. EnterRoom shows the room, makes it GameC.activeRoom and plays a dialog on the
 * first visit. While the room is active, a repeating timer in Update rechecks whether any enemy is
 * still tagged "Enemy". The first time a room that had enemies empties, it grants the loot and
 * raises RoomClear. LeaveRoom empties the enemy list and hides the room.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using NsMap;

public class Room : MonoBehaviour {

	public enRoomType roomType = enRoomType.basicEnemyRoom;

	public string roomName;
	public Texture2D roomIcon;
	public bool hiddenOnMap;
	public DialogPrefab roomEnterDialog;
	public enRoomDialog roomDial =  enRoomDialog.none;
	public RoomPlacementPreferences placementPreference;

	[HideInInspector]
	public BoxCollider box;

	/// <summary>
	/// Both flags are true only if tagged enemies were present when CheckEnemyStuff ran.
	/// RoomCleared resets roomClearedStuff, so the clear happens once.
	/// </summary>
	protected bool roomHadEnemies;
	protected bool roomClearedStuff;
	[HideInInspector]
	public Loot roomLoot;

	protected Timer canLeaveCheckTimer;

	protected List<Transform> roomParentObjects;
	public Transform enemyParent;

	[HideInInspector]
	public NsMap.Grid grid { 
		get { 
			return GetComponent<NsMap.Grid>();
		}
	}
	
	/// <summary>
	/// roomEnemies must exist before Init, because CheckEnemyStuff adds to it but never creates it.
	/// </summary>
	public List<Enemy> roomEnemies;


	private D1_Rooms roomDialogText; 

	[HideInInspector]
	public bool visited;
	[HideInInspector]
	public bool canLeave;
	[HideInInspector]
	public bool roomIsActive;

	/// <summary>
	/// Both events start as empty delegates, so they can be raised with no subscribers.
	/// </summary>
	public static Delegates.RoomEvent RoomClear = delegate(Room a) {
	};
	
	public static Delegates.RoomEvent RoomEnter = delegate(Room a) {
	};

	public Waypoint[] wayPoints {
		get {
			return grid.wayPoints;
		} set {
			grid.wayPoints = value;
		}
	}

	public bool isBossRoom { get; protected set; }

	public Vector3 pos {
		get {
			return transform.position; 
		}
	}

	public virtual void Init() {
		visited = false;
		roomIsActive = false;
		canLeave = false;
		roomClearedStuff = false;
		isBossRoom = false;
		
		if(roomDial != enRoomDialog.none) {
			roomDialogText = new D1_Rooms();
			roomDialogText.roomDial = roomDial;
			roomDialogText.room = this;
		}
		
		box = GetComponent<BoxCollider>();
		
		roomParentObjects = new List<Transform>();
		// Children named "Enemies", "Props" and "Tiles" must exist, since Activate toggles each
		// entry and CheckEnemyStuff reads enemyParent.
		enemyParent = transform.Find("Enemies");
		roomParentObjects.Add(enemyParent);
		roomParentObjects.Add(transform.Find("Props"));
		roomParentObjects.Add(transform.Find("Tiles"));

		CheckEnemyStuff();

		// Enemies are gathered first so this check can see them. isBossRoom is true if any enemy
		// is flagged as a boss.
		isBossRoom = roomEnemies.Where(e => {
			return e.enemyVars.isBoss;
		}).Count() > 0;
		
		canLeaveCheckTimer = new Timer(0.5f, Timer.enTimerType.repeating, true, true, false);

		SetIcon();

		// include every child map object with a lightcontrol script
		
		foreach(Light light in GetComponentsInChildren<Light>()) {
			light.gameObject.AddComponentIfMissing <LightControl>();
		}

		// roomIsActive is false here, so the room starts hidden until EnterRoom runs.
		Activate(roomIsActive);
	}

	public void CheckEnemyStuff() {

		EnemySpawner[] enemySpawnersAll = GetComponentsInChildren<EnemySpawner>();

		// Only spawners whose grandparent is this room run, as in Room/Enemies/Spawner. Spawners
		// nested deeper are skipped.
		IEnumerable<EnemySpawner> enemySpawners = from e in enemySpawnersAll
			where e.transform.parent.parent == transform
			select e;

		foreach(EnemySpawner e in enemySpawners) {
			e.Spawn(this);
		}

		
		// Only children tagged "Enemy" are added, and the Contains check keeps repeated calls from
		// adding duplicates.
		IEnumerable<Enemy> enemiesInTagEnemy = from e in enemyParent.GetComponentsInChildren<Enemy>()
			where e.tag == ("Enemy")
				select e;
		

		foreach(Enemy e in enemiesInTagEnemy) {
			if(!roomEnemies.Contains(e)) {
				roomEnemies.Add(e);
			}
		}


		SetLoot();

		CanLeaveCheck();

		// canLeave is true exactly when no listed enemy is tagged "Enemy", so this records whether
		// the room started with such enemies.
		roomHadEnemies = !canLeave;
		roomClearedStuff = roomHadEnemies;

	}

	private void SetLoot() {

		roomLoot = new Loot();

		foreach(Enemy e in roomEnemies) {
			roomLoot.AddLoot(e.loot);
		}
	}

	public void SetIcon() {
		
		// Only an unset icon is filled in. Room types without a case here, such as basicEnemyRoom,
		// keep a null icon.
		if(roomIcon == null) {
			
			var ics = DefaultStuff.inst.mapIcons;
			switch (roomType) {
			case enRoomType.boss:
				roomIcon = ics.boss;
				break;
			case enRoomType.shrine:
				roomIcon = ics.shrine;
				break;
			case enRoomType.entrance:
				roomIcon = ics.entrance;
				break;
			case enRoomType.outPost:
				roomIcon = ics.outPost;
				break;
			case enRoomType.special:
				roomIcon = ics.special;
				break;
			}
		}
	}
	
	protected virtual void Update () {
		
		if(canLeaveCheckTimer.Check && roomIsActive) {
			
			CanLeaveCheck();
			
			// This fires at most once per CheckEnemyStuff, because RoomCleared clears
			// roomClearedStuff and rooms that started empty never set it.
			if(roomHadEnemies && canLeave && roomClearedStuff) {
				RoomCleared();
			}
		}
	}
	
	public virtual void EnterRoom() {
		
		Activate(true);

		foreach(Enemy e in roomEnemies) {
			// Each enemy's aggro range is reset to zero, and it is repositioned by its role
			// relative to the player.
			e.enemyVars.currentAggroRange = 0f;
			e.ChangePositionByRole(Player.inst);
		}

		GameC.activeRoom = this;

		// A dialog plays only on the first entry. It is the first of these that applies: a boss
		// dialog inside this room's box, then roomEnterDialog, then the room dialog.
		if(!visited) {
			BossDialog bossDialog = GetComponentInChildren<BossDialog>();

			// A BossDialog that is a child of this room but lies outside its box is ignored.
			if(bossDialog && Room.RoomContainingPoint(bossDialog.transform.position) == this) {
				DialogC.inst.StartDialog(bossDialog.dialogText);

				Entity bossEntity = bossDialog.GetComponent<Entity>();
				if(bossEntity) {
					CameraControl.inst.dialogBoss = bossEntity;
					SettingManager.inst.BrightnessFadeFromBlack(1.5f);
				}
				
			} else if(roomEnterDialog) {
				DialogC.inst.StartDialog(roomEnterDialog.dialogText);
				
			} else if(roomDial != enRoomDialog.none) {
				
				DialogC.inst.StartDialog(roomDialogText);
			}
		}
		
		visited = true;
		RoomEnter(this);

		SoundManager.inst.ChooseMusic();
	}

	public virtual void LeaveRoom() {

		// With the list empty, later CanLeaveCheck calls find no tagged enemy and set canLeave
		// true.
		roomEnemies.Clear();
		Activate(false);
	}

	protected virtual void Activate(bool active) {

		// This is set before the loops because SetPsColor reads roomIsActive to decide waypoint
		// emission.
		roomIsActive = active;

		foreach(Transform t in roomParentObjects) {
			t.gameObject.SetActive(active);
		}

		foreach(Waypoint wayPoint in transform.GetComponentsInChildren<Waypoint>()) {
			wayPoint.SetPsColor();
		}

		foreach(Enemy e in roomEnemies) {
			e.RefreshGUI();
		}
	}

	private void RoomCleared() {

		// The flag is cleared first so the check in Update cannot call this again.
		roomClearedStuff = false;
		

		if(roomType == enRoomType.boss) {
			Instantiate(DefaultStuff.inst.prefabs.levelClearMessage);
		}

		if(Room.RoomClear != null) {
			Room.RoomClear(this);
		}

		if(roomDial != enRoomDialog.none) {
			
			// roomDialogText exists only when roomDial is not none, which matches how Init creates
			// it.
			if(roomDialogText.hasRoomClearDialog) {
				roomDialogText.roomClear = true;
				DialogC.inst.StartDialog(roomDialogText);
			}
		}

		foreach(Waypoint wayPoint in transform.GetComponentsInChildren<Waypoint>()) {
			wayPoint.SetPsColor();
		}

		GameC.inst.GainLoot(roomLoot);

		SoundManager.inst.ChooseMusic();
	}

	public virtual void CanLeaveCheck () {

		foreach(Enemy e in roomEnemies) {
			// One enemy tagged "Enemy" is enough to block leaving. Listed enemies with any other
			// tag are ignored.
			if(e.tag == "Enemy") {
				canLeave = false;
				return;
			}
		}
		
		canLeave = true;
	}

	public bool Contains(Vector3 pos) {
		// Because y is flattened to 0, the box must span y 0 for any point to match, and the
		// point's height is ignored.
		pos.y = 0;
		if(!box) {
			box = GetComponent<BoxCollider>();
		}
		
		return box.bounds.Contains(pos);
	}

	public static Room RoomContainingPoint(Vector3 pos) {
		// Returns the first room found whose box holds the point, or null if none does.
		foreach(Room r in FindObjectsOfType<Room>()) {
			if(r.Contains(pos)) {
				return r;
			}
		}

		return null;
	}

	public virtual void AggroAll(Entity target) {
		foreach(Enemy e in roomEnemies) {
			AggroTools.GetAggro(e, target);
		}
	}

}

public static class RoomUtility {
	
	public static bool RoomContains(Room room, Vector3 pos) {
		// Unlike Room.Contains, this uses the point's height, and room.box must already be set.
		return room.box.bounds.Contains (pos);
	}

	public static bool RayFromRoomCenter(Room room, Vector3 direction, out RaycastHit hit, float maxDist = 50) {

		if(Physics.Raycast(room.grid.roomCenter + 0.5f *Vector3.up, direction, out hit, maxDist, 256)) {
			return true;
		}

		return false;

	}

	
}

[System.Serializable]
public struct RoomPlacementPreferences {
	
	public float xPreference;
	public float zPreference;
	public float nearCenterPreference;
	public float connectedRoomsPreference;


	/// <summary>
	/// For example, take position (2,0), xPreference 1, nearCenterPreference 1,
	/// connectedRoomsPreference 1 and two connected rooms. The result is 2 + (2/4 - 0.5) + (1 - 1)
	/// = 2. The centre term runs from 0.5 at the origin toward -0.5 far away.
	/// </summary>
	public float GetPreferenceValue(Vector2 posToCheck, int amountOfConnectedRooms) {
		return posToCheck.x * xPreference + posToCheck.y * zPreference +
			nearCenterPreference * ((2/(posToCheck.magnitude + 2)) - 0.5f) +
			connectedRoomsPreference * (0.5f * amountOfConnectedRooms -1);
	}
}
