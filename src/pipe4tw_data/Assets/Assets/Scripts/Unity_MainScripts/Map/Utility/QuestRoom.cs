using UnityEngine;

namespace NsMap
{
	public class QuestRoom : NsMap.Room
	{
		public Entity[] targetEntities;
	}
}
