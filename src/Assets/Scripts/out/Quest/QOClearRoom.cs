/*
 * Completes when any room in createdQuestRooms reports it was cleared. It subscribes in Init and
 * unsubscribes in OnDestroy.
 */
using UnityEngine;
using NsMap;

namespace NsQuest 
{
	public class QOClearRoom : QOWithRooms
	{
		public override void Init(Quest Owner, QuestObjective RequiredObjective = null)
		{
			base.Init(Owner, RequiredObjective);
			Room.RoomClear += RoomClearDelegate;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Room.RoomClear -= RoomClearDelegate;
		}
		
		public void RoomClearDelegate(Room questRoom)
		{
			// There is no active check here because CompleteObjective ignores the call unless this
			// objective is active.
			if(System.Array.IndexOf(createdQuestRooms, questRoom) != -1)
				CompleteObjective();
		}
		
		public override string Description ()
		{
			if(createdQuestRooms.Length > 0)
			{
				string str = string.Empty;
				foreach(NsMap.QuestRoom r in createdQuestRooms)
					str += string.Format("Clear {0} {1}", r.roomName, StatusText);
				return str;
			}
			else
				return "Clear Nothing at all!";  
		}
	}
}
