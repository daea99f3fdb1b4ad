/*
 * Shows the player's first four skill slots as a one-page dialog. Start builds it from Player.inst
 * and passes it to DialogC.
 */
using UnityEngine;
using System.Collections.Generic;
using NsGear;
using NsSkill;
using NsAI;

public class SkillDialog : DialogText
{
	public SkillManager skillM;
	
	public override void SetupDialogs ()
	{
		List<string> t = new List<string>();
		int i = 0;
		foreach(Skill s in skillM.skillList)
		{
			// The counter advances before the null check, so empty slots are skipped but numbering
			// still follows slot position.
			i++;
			if(s != null)
				t.Add("Skill "+i+": "+s.GetDescription());	
			
			if(i >= 4)
				break;
		}
		dialog = new DialogSection(t, emptyTextList, emptyDsList, 0, "Skill");		
	}	
	
	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		
	}
	
	public static void Start()
	{
		SkillDialog skillD = new SkillDialog();
		skillD.skillM = Player.inst.skillManager;
		DialogC.inst.StartDialog(skillD);		
	}
}
