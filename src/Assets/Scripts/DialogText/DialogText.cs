/*
 * Base for dialog content: subclasses build dialog in SetupDialogs, which DialogC calls when a
 * dialog starts, and react to the outcome in AfterDialogActions.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogText{
	public DialogSection dialog;
	public List<string> emptyTextList;
	public List<DialogSection> emptyDsList;
	public DialogSection emptyDs;
    public Texture2D dialogBackground;

	public DialogText()
	{
		// These empty lists serve as the no-choices and no-follow-ups arguments, and one instance
		// is reused wherever a subclass passes them.
		emptyTextList = new List<string>();
		emptyDs = DialogSection.empty;
		emptyDsList = new List<DialogSection>();
		dialog = new DialogSection();
	}

	public virtual void SetupDialogs()
	{

	}

	public virtual void AfterDialogActions(int resultIndex, bool cancel)
	{

	}

    protected Texture2D GetDialBg(string bgname)
    {
        // Loads Resources/Images/<name>; a missing image returns null, so the dialog shows with no
        // background.
        Texture2D tex = Resources.Load<Texture2D>("Images/" + bgname);
        if (tex == null)
        {
            Debug.LogWarning("Image " + bgname + " not found! check name..");
            return null;
        }
        return tex;
    }
}
