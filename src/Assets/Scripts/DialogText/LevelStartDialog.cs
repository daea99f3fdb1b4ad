/*
 * Builds the opening dialog for a level index. SetupDialogs first sets a section with no pages, so
 * for any level without a case DialogC logs a warning and shows nothing. Only level 1 has content.
 * There, choice 1 ends the dialog at once through a section with no pages and resultIndex 1.
 * Choice 2 shows three instruction pages and ends with resultIndex 2. AfterDialogActions is empty,
 * so the result index is not acted on.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelStartDialog : DialogText {
	

	private int level;

	public LevelStartDialog(int levelIndex):base()
	{
		level = levelIndex;
		dialog = new DialogSection();
	}


	public override void SetupDialogs()
	{
		dialog = new DialogSection(emptyTextList, emptyTextList, emptyDsList, -1, "NoDialogAtAll!");
		switch(level)
		{
		case 1:
			// A missing image only logs a warning; the text still shows.
			dialogBackground = GetDialBg("KrakMagar1");
			List<string> texts = new List<string> {
				"<b>Level 1: Karak Magar - The Black Caverns</b>\nYou have returned to the underground with a new purpose. " +
				"This entrance led to the fallen dwarven city of Krak Magar. Some fortificated regions might remain," +
				" but the dwarves are not likely to accept strangers.",
			};

			List<string> choices = new List<string>{
				"Begin the adventure",
				"See some instructions first",
			};
		
			List<string> instructions =new List<string> {
				"Arrow keys for moving around. \nQ, W, E and R are abilities. \nPick up gear and interact with objects with F. View current abilities with V.\nCamera zoom controls are G and H.\nHold shift to move super fast.",
				"Abilities are gained from gear: \n-skill 1 from weapon\n-skill 2 based on the combination of weapon and armor\n-skill 3 from armor and \n-skill 4 from trinkets.",
				"Oh, and try to avoid dying. It's not good for your health.",
			};

			List<DialogSection> fUp = new List<DialogSection>();
			fUp.Add(new DialogSection(emptyTextList, emptyTextList, emptyDsList, 1, "Begin"));
			fUp.Add(new DialogSection(instructions, emptyTextList, emptyDsList, 2,"Instructions"));

			dialog = new DialogSection(texts, choices, fUp , 0, "Intro" );

			break;




		}
		


	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{

	}
}
