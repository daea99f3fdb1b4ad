/*
 * Defines a three-page intro that ends in two choices. Choice 1 follows a Start section with no
 * pages, which DialogC ends at once. Choice 2 shows two instruction pages before submit ends the
 * dialog. Both branches have resultIndex 0, and no action runs afterwards.
 */
using UnityEngine;
using System.Collections.Generic;


public class A1_1_Intro : DialogText {
	
	public A1_1_Intro():base()
	{
		
	}

	public override void SetupDialogs()
	{
		List<string> texts = new List<string> {
			"--- The beginning ---",
			"You find yourself in a strange crumbled manmade cave thing",
			"and start exploring",
		};

		List<string> choices = new List<string>{
			"Begin a great adventure",
			"See some instructions first",
		};

		List<string> instructions =new List<string> {
			"WASD movement, Q and E are attacks. Hold shift to move super fast.",
			"And try to avoid dying. It's not good for your health y'know",
		};

		List<DialogSection> fUp = new List<DialogSection>();
		fUp.Add(new DialogSection(emptyTextList, emptyTextList, emptyDsList, 0, "Start"));
		fUp.Add(new DialogSection(instructions, emptyTextList, emptyDsList, 0,"Help"));

		dialog = new DialogSection(texts, choices, fUp , 0, "Intro" );

	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		return;
	}
}
