/// <summary>The game's event signatures.</summary>
public static class Delegates
{
	public delegate void GenericEvent();
	public delegate void HitEvent(Hit hit);
	public delegate void EntityEvent(Entity entity);
	public delegate void InteractEvent(NsMap.IInteractable interactable);
	/// <summary>
	/// Enemy subscribes a RoomEvent to Room.RoomEnter.
	/// </summary>
	public delegate void RoomEvent(Room room);
	public delegate void SkillEvent(NsSkill.Skill skill);
	public delegate void QuestEvent(NsQuest.Quest quest);
}
