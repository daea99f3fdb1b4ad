/*
 * Builds the opening story as one linear section: a background loaded from Resources and a list of
 * pages, with no choices or follow-ups. The player steps through the pages with submit. On the
 * last page, submit ends the dialog because the section has no choices. AfterDialogActions ignores
 * both the result index and the cancel flag, so ending the story by any route, including cancel,
 * moves the game on to the next level.
 */
using UnityEngine;
using System.Collections.Generic;


public class D0_Intro : DialogText {
	
	public D0_Intro():base()
	{
		
	}

	public override void SetupDialogs()
	{
        // A missing image logs a warning, and the story then shows without a background.
        dialogBackground = GetDialBg("DescentWall1"); 

		// Each string in the list is one page. Literals joined with + form a single page, so
		// turning a + into a comma splits that page in two.
		List<string> texts = new List<string>{
            "The sky was black and the ground was grey, dead and lifeless." +
            " Balefires littered the tortured lanscape, lighting our path as we made our way to the long since" +
            " abandoned military compound.",
            "The fiends attacked us in numbers. Joel died first, a massive claw" +
            " pierced his chest. Prime, ironically, fell second, torn to pieces by a swarm of crawlers.",
            "The rest of us tried to fight our way back to the Hole, as we had no hope of unlocking the Seal and" +
            " entering the compound for safety. The enemies were dying fast but so were we.",
            "The entrance back to the underground was already in sight but then came the Abbadon.",
            "A giant of flesh and steel, hundred eyed horror, for a brief moment all I could see was blood, spraying high" +
            " in the air from the bodies of my soon dead comrades. Their faces twisted in horror of the sudden assault.",
            "And how I survived? By falling on the ground a moment before two of my comrade's lifeless husks fell over me," +
            " shielding me from the beast's raged onslaught.",
            "It was over as soon as it began. The beast was gone and I was left scarred and drenched in blood, the dead eyes" +
            " of my former brother looking at me, inches away from my head.",
            "And then came the Dragon. As it moved closer, the bodies of my comrades started to rise, they reanimated and stood up.",
            "The Dragon looked directly at me and its thoughts filled my head, its 'voice' was like a thick black smoke, flowing into my head" +
            " and leaving no room for anything else. 'Do you desire vengeance?', it asked.",
            "Images of a giant creature dwelling deep underground filled my mind. The Dragon felt strong hatred against this being. ",
            "I then realized that, due to whatever reason, the surface world had become a battlefield for these monsters, perhaps destruction" +
            " was simply in their nature.",
            "To open an ancient vault left by the Dwarves and from there to find a weapon capable of slaying the deep dweller, this would" +
            " cripple the Dragons opposition.",
            "In order to achieve this the Dragon gave me its mark. I would use it to gather the souls of living creatures and grow more powerful" +
            " than any human being.",
            "This wasn't for my dead brothers, this wasn't for myself but for all humanity that had been exiled into the world below.",

		};

		// resultIndex 0 is reported when the dialog ends but is not used by AfterDialogActions.
		dialog = new DialogSection(texts, emptyTextList, emptyDsList, 0, "Intro");


	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		GameC.inst.NextLevel(false);
	}
}
