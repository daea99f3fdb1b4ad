/*
 * A room that adds a list of target entities and no behaviour of its own.
 */
using UnityEngine;

namespace NsMap
{
	public class QuestRoom : Room
	{
		public Entity[] targetEntities;
	}
}
