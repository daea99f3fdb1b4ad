/*
 * A node in a dialog tree: ordered pages, choice labels, child sections, and a resultIndex that is
 * reported when the dialog ends at this node. counter tracks the current page. DialogC reads
 * GetText, calls Advance until canBeAdvanced is false, and then calls FollowUp to move to a child.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogSection {

	public string title;
	public List<string> texts;
	public List<string> choices;
	public List<DialogSection> followUpDialogs;
	public int resultIndex;

	protected int counter;

	public DialogSection (List<string> cText,List<string> cChoices, List<DialogSection> cFollowUpDialogs, int cResultIndex, string cTitle)
	{
		texts = cText;
		followUpDialogs = cFollowUpDialogs;		
		choices = cChoices;
		resultIndex = cResultIndex;
		title = cTitle;

	}

	public DialogSection ()
	{
		texts = new List<string>();
		choices= new List<string>();
		followUpDialogs = new List<DialogSection>();
		resultIndex = -1;
		title = "No Title";
	}

	public static DialogSection empty{get{return new DialogSection();}}

	public bool hasTexts{get{return texts.Count > 0;}}

	/// <summary>
	/// False on the last page and for an empty section, where Count-1 is -1.
	/// </summary>
	public bool canBeAdvanced{get{return counter < texts.Count-1;}}
	public void Advance()
	{
		if(counter < texts.Count-1)
		{
			counter++;
		}
	}

	public DialogSection FollowUp(int followUpIndex)
	{
		// An index past the children returns a new empty section, which ends the dialog. Resetting
		// counter affects this section, not the one returned.
		if(followUpIndex <= followUpDialogs.Count-1)
		{
			counter = 0;
			return followUpDialogs[followUpIndex];
		} else
		{
			return empty;
		}
	}

	public string GetText
	{
		get
		{
			// Assumes at least one page; DialogC starts only non-empty sections and ends the
			// dialog before drawing an empty one.
			string str = texts[counter];
			
			if(!canBeAdvanced)
			{
				if(followUpDialogs.Count == 1)
				{
					str += "\n" + choices[0];
				} else
					if(followUpDialogs.Count > 1)
					{
						for(int i = 0; i < followUpDialogs.Count && i < choices.Count; i++)
						{
							str += string.Format("\n{0}. {1}", i + 1, choices[i]);
						}
					}
			}

			return str;
		}
	}
}
