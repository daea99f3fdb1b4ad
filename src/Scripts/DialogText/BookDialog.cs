/*
 * Shows a book's text as pages split on '>', so "A>B" gives two pages; there are no choices and no
 * follow-up action.
 */
using UnityEngine;
using System.Collections.Generic;


public class BookDialog : DialogText {
	
	public string texts;

	public BookDialog(string Texts):base()
	{
		texts = Texts;
	}

	public override void SetupDialogs()
	{
		List<string> _texts = new List<string>(texts.Split('>'));
		dialog = new DialogSection(_texts, emptyTextList, emptyDsList, 0, "Book");
	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		return;
	}
}
