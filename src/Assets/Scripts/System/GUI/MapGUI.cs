/*
 * Draws a minimap of the generated level in the top-right corner. Start and LevelInit collect the
 * rooms not hidden on the map and find the bounding box of their x and z positions; SetupRoomSizes
 * turns that box into a grid of roomAmountX by roomAmountY cells using the game's room placement
 * distance and sizes the panel from it. Draw recomputes those sizes every frame, places each room
 * proportionally inside the panel and colours it by whether it is active, visited or not yet
 * visited.
 */
using UnityEngine;
using System.Linq;

public class MapGUI : MonoBehaviour, IDrawable {
	/*
	Draw the map for player location.
	 */
	// Singleton stuff
	private static MapGUI Instance { get; set; }
	public static MapGUI inst {
		get {
			if (!Instance) {
				Instance = FindObjectOfType<MapGUI>();
			}
			
			return Instance;
		}
	}
	
	// Variables
	public bool toggledOn;
	
	protected Rect regionRect;
	public Room[] rooms;
	Vector2 mapMin;
	Vector2 mapMax;
	Vector2 mapSize;
	
	public Color bgColor;
	public Color waypointColor;
	public Color roomActiveColor;
	public Color roomDiscoveredColor;
	public Color roomUnDiscoveredColor;
	
	int roomAmountX;
	int roomAmountY;
	float roomSize;

	public GUIStyle style;

	public void Start() {
		if ( inst != this ) { Destroy( this ); return; }
		
		InitRooms();

		if (GameC.inst.mapGUI == null) {
            GameC.inst.mapGUI = this;
        }

		GUIControl.Add( this );
		toggledOn = true;
	}

	void OnLevelWasLoaded() {
		toggledOn = true; 
	}

	void InitRooms() {
		rooms = FindObjectsOfType<Room>().Where( r => !r.hiddenOnMap ).ToArray();

		// With no rooms the bounds keep their previous values, which are zero before the first
		// scan.
		if (rooms.Length > 0) {

			mapMax = new Vector2(rooms[0].transform.position.x, rooms[0].transform.position.z);
			mapMin = mapMax;
			
			foreach (Room room in rooms) {
				if (room.transform.position.x > mapMax.x)
					mapMax.x = room.transform.position.x;
				if (room.transform.position.x < mapMin.x)
					mapMin.x = room.transform.position.x;
				if (room.transform.position.z > mapMax.y)
					mapMax.y = room.transform.position.z;
				if (room.transform.position.z < mapMin.y)
					mapMin.y = room.transform.position.z;
			}
		}
		
		SetupRoomSizes();
	}

	void SetupRoomSizes() {
		float roomDist = GameC.inst.randomRoomPlacementDistance;

		mapSize.x = mapMax.x - mapMin.x;
		mapSize.y = mapMax.y - mapMin.y;

		// Rooms spanning 40 units with a placement distance of 20 give 40/20+1 = 3 cells; a single
		// room gives 1.
		roomAmountX = (int)(mapSize.x / roomDist) + 1;
		roomAmountY = (int)(mapSize.y / roomDist) + 1;

		// The panel sides split 80% of the screen height by cell count: 3 by 2 cells on a 1000px
		// screen give 480 by 320px, then the panel is moved 15px from the right edge and 35px from
		// the top.
		float i = roomAmountX+roomAmountY;
		float size = Screen.height * 0.8f;
		regionRect = EGUI.CenteredRect( EGUI.screenRect.center, roomAmountX / i * size, roomAmountY / i * size );
		regionRect = new Rect(Screen.width - 15 - regionRect.width, 35, regionRect.width, regionRect.height);
		// With the example above each cell is 480/3 = 160px wide.
		roomSize = regionRect.width / roomAmountX;
	}

	public void LevelInit() {
		InitRooms();
	}


	public bool drawEnabled { get { return toggledOn && GameC.isBattleScene && !NsGUI.CharacterMenuNew.inst.toggledOn && !DialogC.inst.dialogOn; } set { } }
	public void Draw() {
		SetupRoomSizes();
		GUILayout.BeginArea(regionRect, string.Empty);
		
		Rect bgRect = new Rect(0, 0, regionRect.width, regionRect.height);

		// Only the level named FullRandomGeneration gets a map.
		if ( Application.loadedLevelName != "FullRandomGeneration" ) {
			GUI.Label( bgRect,"<size=24>No map available.</size>");
		}
		else if ( GameC.activeRoom.hiddenOnMap ) {
			GUI.Label( bgRect,"<size=24>Current location is not on the map.</size>");
			GUI.Label( bgRect,"<size=24>Current location is not on the map. What is this place..?</size>");
		}
		// Draw rooms
		else {
			foreach ( Room room in rooms ) {
				// If any room has been destroyed, the list is rebuilt and drawing stops for this
				// frame.
				if ( room == null ) {
					InitRooms();
					break;
				}

				// Normalises the position to 0..1 within the bounds; the divisor is kept at least
				// 1, so rooms sharing one x give 0 instead of dividing by zero.
				Vector2 mapRoomPos = new Vector2((room.transform.position.x - mapMin.x) / Mathf.Max(mapSize.x, 1f), 
				                      (room.transform.position.z - mapMin.y) / Mathf.Max(mapSize.y, 1f));

				float borderWidth = roomSize + 10;
				// The y axis is flipped because GUI coordinates grow downward, so larger world z
				// is drawn higher; the half-border margin keeps squares inside the panel.
				Rect roomPos = EGUI.CenteredSquareRect(borderWidth/2 + mapRoomPos.x*(bgRect.width-borderWidth),
				                               bgRect.height - borderWidth/2 - mapRoomPos.y*(bgRect.height-borderWidth), 
				                               roomSize*0.7f);

				// Draw the room rect with given collor
				if ( GameC.activeRoom == room ) {
					EGUI.DrawQuad( roomPos, roomActiveColor );
				} else if ( room.visited ) {
					EGUI.DrawQuad( roomPos, roomDiscoveredColor );
				} else {
					EGUI.DrawQuad( roomPos, roomUnDiscoveredColor );
				}

				// The room type becomes the box tooltip, which GUIControl then draws.
				GUI.Box( roomPos, new GUIContent( room.roomIcon, room.roomType.ToString() ), style );
			}
		}
		GUILayout.EndArea();

	}
}
