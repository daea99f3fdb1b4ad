/*
 * Defines a three-page intro that ends in two choices. Choice 1 leads to a section with no pages,
 * so DialogC ends the dialog at once. Choice 2 shows two instruction pages, after which submit
 * ends the dialog. Both branches carry resultIndex 0, and AfterDialogActions does nothing with it.
 */
using UnityEngine;
using System.Collections.Generic;


public class A1_1_Intro_b : DialogText {
	
	public A1_1_Intro_b():base()
	{
		
	}

	public override void SetupDialogs()
	{
		List<string> texts = new List<string> {
			"--- The beginning ---",
			"You fall into a dark room, of which some walls have crumbled to dust. You cannot get back up.",
			"The only choice is to start exploring the place.",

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
