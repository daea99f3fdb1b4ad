/*
 * Builds the opening story: three pages that end in three choices. Choices 1 and 2 lead to
 * one-section endings with resultIndex 1 and 2. Choice 3 is a new Intro section that reuses the
 * same texts, choices and follow-up list, so picking it replays the intro. Whatever is chosen, and
 * also on cancel, AfterDialogActions loads A1_Level1.
 */
using UnityEngine;
using System.Collections.Generic;


public class A0_Intro : DialogText {
	
	public A0_Intro():base()
	{
		
	}

	public override void SetupDialogs()
	{
		List<string> texts = new List<string>{
			"--- The Great Story---",
			"Once upon a time a man was traveling around the world.",
			"One time, he found himself near a mysterious cave entrance which looked quite terrifying.",
		};

		List<string> choices = new List<string>{
			"Enter cave",
			"Go around it",
			"Review this stuff",
		};

		List<string> eText = new List<string> {
			"The man enters the cave",
			"Whether he survives or not is up to you...",
		};

		List<string> awayText = new List<string>{
			"The man starts walking outside the cave because it is probably full of monsters and is glad to have avoided such a troublesome thing",
			"but anyway he soon falls into a strange deep hole on the ground because no great adventure can be avoided like that...",
		};

		List<DialogSection> theFollowUp = new List<DialogSection>();
		theFollowUp.Add(new DialogSection(eText, emptyTextList, emptyDsList, 1, "Cave"));
		theFollowUp.Add(new DialogSection(awayText, emptyTextList, emptyDsList, 2, "GoAround"));
		// This section's follow-ups are theFollowUp itself, which is what loops back to the intro.
		theFollowUp.Add(new DialogSection(texts, choices, theFollowUp, 0, "Intro"));

		dialog = new DialogSection(texts, choices, theFollowUp, 0, "Intro");


	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		GameC gc = GameObject.Find("_GameControl").GetComponent<GameC>();
		gc.ChangeLevel("A1_Level1", true,  true);
	}
}
