/*
 * Completes when the player interacts with interactTarget while the objective and its quest are
 * active.
 */
using UnityEngine;
using NsMap;

namespace NsQuest
{
	public class QOInteract : QuestObjective
	{
		public InteractableObject interactTarget;
		
		public override void Init(Quest Owner, QuestObjective RequiredObjective = null)
		{
			base.Init(Owner, RequiredObjective);
			Player.interactEvent += InteractDelegate;
			// With no target the objective completes at once, provided base Init made it active.
			if(!interactTarget)
				CompleteObjective();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Player.interactEvent -= InteractDelegate;
		}
		
		public void InteractDelegate(IInteractable inta)
		{
			// Compared by reference against the interacted object.
			if(isActive && inta == interactTarget)
			{
				CompleteObjective();
			}
		}
		
		public override string Description ()
		{
			string str = string.Empty;
			if(interactTarget)
			{
				str += "Return to " + interactTarget.name;
				str += StatusText;
			}
			else
				str += "Do Nothing";
			return str;
		}
	}
}
