/*
 * Completes when Room.RoomEnter reports the configured room while the objective and its quest are
 * both active. It subscribes in Init and unsubscribes when the component is disabled.
 */
using UnityEngine;

namespace NsQuest
{
	public class QOEnterRoom : QuestObjective 
	{
		public Room room;
		
		public override void Init(Quest Owner, QuestObjective RequiredObjective = null)
		{
			base.Init(Owner, RequiredObjective);
			Room.RoomEnter += RoomEnterDelegate;
		}

		void OnDisable()
		{
			Room.RoomEnter -= RoomEnterDelegate;
		}

		public void RoomEnterDelegate(Room questRoom)
		{
			if(isActive && questRoom == room) 
			{		
				CompleteObjective();
			}			
		}		
		
		public override string Description ()
		{
			string str = string.Empty;
			if(room)
			{
				str = "Find the room at X" +room.transform.position.x + " Y" + room.transform.position.y + ".";
				str += StatusText;
			}
			return str;
		}
	}
}
