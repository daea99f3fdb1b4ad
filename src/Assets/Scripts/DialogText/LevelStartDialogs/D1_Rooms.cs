/*
 * Holds a room's dialog, chosen by roomDial and by whether roomClear is set. On entry, the
 * preBossLair, bossLair, whiteThings and lastBoss values each get one page. After clearing, only
 * lastBoss has text: two pages that end in credits. Any other combination gives a section with no
 * pages, which DialogC rejects with a warning. The only follow-up action is loading the MenuScreen
 * scene after the cleared lastBoss dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class D1_Rooms : DialogText {
	
	public enRoomDialog roomDial;
	public bool hasRoomClearDialog;
	public bool roomClear;

	public Room room;

	public D1_Rooms():base()
	{
		dialog = new DialogSection();
		roomClear = false;
		hasRoomClearDialog = false;
	}


	public override void SetupDialogs()
	{

		// hasRoomClearDialog is set while the entry dialog is built, so it becomes true only after
		// SetupDialogs has run for bossLair or lastBoss.
		if(!roomClear)
		{
			dialog = new DialogSection(emptyTextList, emptyTextList, emptyDsList, -1, "NoDialogAtAll!");
			switch(roomDial)
			{
			case enRoomDialog.preBossLair:
				List<string> texts = new List<string> {
					"The path has begun to lead deeper underground. You feel a powerful presence nearby...",
				};
				dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, roomDial.ToString());
				break;

			case enRoomDialog.bossLair:
				hasRoomClearDialog = true;
				// texts is declared in the first case and reassigned here, because all cases of a
				// switch share one scope.
				texts = new List<string> {
					"You have found the Guardians of this underground level. Time to show what you've got...",
				};
				dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, roomDial.ToString());
				break;

            case enRoomDialog.whiteThings:
                dialogBackground = GetDialBg("Cave_of_white_things");
                texts = new List<string> {
					"You can see a group of white beasts hiding in this chilly room. Perhaps the Dark Eradicator also lies somewhere nearby..",
				};
                dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, roomDial.ToString());
				break;

			case enRoomDialog.lastBoss:
				hasRoomClearDialog = true;
				texts = new List<string> {
					"You have found the filthy elvish demon causing trouble for Dragon, Your High Lord. Finally it is time to make this foul thing pay for it's crimes agains dragonhood...",
				};
				dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, roomDial.ToString());
				break;
			}
		

		} else
		{

			dialog = new DialogSection(emptyTextList, emptyTextList, emptyDsList, -1, "NoDialogAtAll!");
			switch(roomDial)
			{
			case enRoomDialog.lastBoss:
				List<string> texts = new List<string>{
					"The great evil has been slain and her essence has been absorbed. Now nothing can stop the righteous reign of the Dragon.","Credits: \nCodeSmith, conqueror of code \nLoreKeeper, lord of lore & artisan of art",
				};
				dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, roomDial.ToString());
				break;


			}

		}


	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		// Entry dialogs have no follow-up. cancel is not checked, so closing the cleared lastBoss
		// dialog with cancel also loads the menu.
		if(!roomClear)
		{
			return;
		}

		switch(roomDial)
		{

		case enRoomDialog.lastBoss:
			Application.LoadLevel("MenuScreen");
			break;
			

		}

	}
}
