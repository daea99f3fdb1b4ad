using UnityEngine;
using NsMap;

namespace NsQuest
{
	/// <summary>
	/// An inanimate object marking a quest goal / quest start to point the way on the map / show intarctboxes / etc.
	/// An extension of interactableObject
	/// </summary>
	public class QuestGiver : InteractableObject
	{
		public Quest quest;
		[SerializeField]
		string questActiveInteractText = "Youn sees you have yet to complete the quest";
		[SerializeField]
		string questCompletedInteractText = "Youn's blessings to you";
		
		public override string interactText {
			get {
				return base.interactText;
			}
		}
		
		/// <summary>
		/// Shows a floating line at the giver for an active or completed quest. No quest, or any
		/// other status, shows nothing.
		/// </summary>
		public override void Interact(Entity interactor)
		{
			if(!quest)
				return;
			
			string str = string.Empty;
			
			switch(quest.questStatus) 
			{
			case enQuestStatus.active:
				str += questActiveInteractText;
				break;
			case enQuestStatus.completed:
				str += questCompletedInteractText;
				break;
			}
			// An empty string means the status had no matching text.
			if(str != string.Empty)
			{
				FloatingText.NonDamageText(str, pos, 24);
			}
		}
	}
}
