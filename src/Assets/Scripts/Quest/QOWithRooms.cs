/*
 * Abstract objective holding room prefabs and a runtime list of rooms.
 */
using UnityEngine;
using NsMap;

namespace NsQuest
{
	public abstract class QOWithRooms : QuestObjective
	{
		[HideInInspector]
		public Room[] createdQuestRooms;
		public Room[] questRoomPrefabs;	
	}
}
