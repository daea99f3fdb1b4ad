namespace NsSkill
{
	/// <summary>A skill cast as a passive effect when the owning skill reaches the event.</summary>
	[System.Serializable]
	public class PassiveSkillTrigger
	{
		public Skill skill;
		public enSkillEvent triggeringEvent;
	}
}
