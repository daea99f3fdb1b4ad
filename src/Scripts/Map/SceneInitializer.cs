/*
 * Sets up a scene after GameC loads it, reached through InitScene and the instance registered in
 * Awake. The map is built from a queued random generator, or else from the scene's Grid objects.
 * Rooms are then connected and initialized. Vendors, the book and shrines are filled from the
 * static level data that GameC.NextLevel assigned. Finally the player and camera move to the start
 * location and the start room is entered.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using NsGear;

namespace NsMap
{
	public class SceneInitializer : MonoBehaviour
	{
		public Transform startLocation;
		public Room startRoom;
		public MapGUI mapGUI;
		public static LevelSet levelSet;
		public static LevelSet.Level currentLevelStuff;

		private static SceneInitializer Instance;
		public static SceneInitializer inst {get{return Instance;}}
		
		void Awake()
		{
			Instance = this;
		}
		
		void OnLevelWasLoaded()
		{
			Destroy(this);
		}
		
		public virtual void Init()
		{
			// Unity destroys the component at the end of the frame, so this method still finishes,
			// but the initializer serves only one Init.
			Destroy(this);
			SetupMap();
			
			if(startLocation)
			{
				Player.inst.pos = startLocation.position;
				CameraControl.inst.transform.position = startLocation.position + new Vector3(0, 10, -3);
			}
			
			if(GameC.isBattleScene && FindObjectsOfType<Room>().Length > 0)
			{
				if(startRoom != null)
					startRoom.EnterRoom();
				else Debug.LogWarning("No startroom.");
			}
		}
		
		public static void InitScene()
		{
			if(inst) inst.Init();
		}

		private void SetupMap()
		{
			var rgen = GameC.inst.randomGenerationForNextLevel;
			// Cleared so a later scene without a generator falls back to Grid setup.
			GameC.inst.randomGenerationForNextLevel = null;
			if(rgen)
			{
				MapRandomGeneration.Init(rgen);
			}
			else
			{
				foreach(Grid g in FindObjectsOfType<Grid>())
				{
					g.Init();
				}
			}
			
			foreach(Waypoint w in FindObjectsOfType<Waypoint>())
			{
				w.UpdatePrefab(GameC.inst.wayPointPrefab);
			}
			
			// Passes true only when no random generator was used.
			RoomGeneration.ConnectRooms(!rgen, GameC.inst.randomRoomPlacementDistance); //Connect only if also generated
			foreach(Room r in FindObjectsOfType<Room>())
			{
				r.Init();
			}

			//*** ITEMS
			if(levelSet != null)
			{
				Item[] items = new Item[0];
				if(levelSet.itemsAvailable != null)
				{
					// Every vendor gets its own list holding the same picked items.
					items = levelSet.itemsAvailable.PickRandomItems(levelSet.amountOfItems.getValue, true);
					foreach(Vendor v in FindObjectsOfType<Vendor>())
						v.itemList = new List<Item>(items);
				}

				var book = FindObjectOfType<Book>();
				if(book && currentLevelStuff.bookDialog != null)
					book.dialog = currentLevelStuff.bookDialog;
				//*** SHRINES
				foreach(Shrine sh in FindObjectsOfType<Shrine>())
				{
					if(levelSet.shrineGearsAvailable != null)
						sh.shrineGears = levelSet.shrineGearsAvailable.items.Select(g => g as ShrineGear).ToArray();

					if(levelSet.shrineBuffsAvailable != null)
						sh.buffPrefabs = levelSet.shrineBuffsAvailable.buffs;
				}
				// Cleared so the item and shrine setup happens once per level picked by NextLevel.
				levelSet = null;
			}
			
			if(!startRoom && startLocation)
			{
				// If no start room is assigned, the room containing the start location is used.
				startRoom = Room.RoomContainingPoint(startLocation.position);
			}
		}
	}
}
