/*
 * Runs one modal dialog at a time. StartDialog takes a DialogText, builds its DialogSection tree,
 * pauses the game and shows a DialogGUI; requests that arrive while a dialog is showing wait in a
 * first-in, first-out queue. Each Update sends the current page to the GUI and advances pages on
 * submit. On a section's last page, ChoiceMaking either follows a choice into a child section or
 * ends the dialog. EndDialog reports the final section's resultIndex to the DialogText, resumes
 * the game and starts the next queued dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using NsInput ;

public class DialogC : Singleton<DialogC> {

	private DialogText dt;
    public Texture2D dialogBgTex;
	[HideInInspector]
	public DialogSection dialog;
	public bool dialogOn {get; private set;}
	private DialogGUI dialogGUI;
	public List<DialogText> queuedDialogs;
	public GUIStyle dialogTextStyle;

	private KeyCode[] numberKeys;

	void Awake()
	{
		// Only the singleton instance sets up the GUI, the number keys and the queue; a duplicate
		// destroys just this component.
		if (DialogC.inst != this)
		{
			Destroy(this);
		} else
		{
			dialogGUI = new DialogGUI();
			dialogGUI.Init();
			dialogGUI.drawEnabled = false;
			numberKeys = new KeyCode[]{KeyCode.Alpha1 , KeyCode.Alpha2 , KeyCode.Alpha3 , KeyCode.Alpha4, 
				KeyCode.Alpha5 , KeyCode.Alpha6 , KeyCode.Alpha7, KeyCode.Alpha8};
			queuedDialogs = new List<DialogText>();
		}
		dialogOn = false;
	}

	public void StartDialog(DialogText dialogText)
	{
		if(!dialogOn)
		{
			GUIControl.inst.HideMenues();
            dt =  dialogText;
            // SetupDialogs must run before dt.dialog is read, because subclasses build their tree
            // there.
            dt.SetupDialogs();
            dialog = dt.dialog;
            // An empty root is rejected because GetText reads texts[0]; in that case the game is
            // not paused and dialogOn stays false.
            if (dialog.texts.Count > 0)
            {
                SetDialogText();
                dialogOn = true;
                dialogGUI.drawEnabled = true;
                dialogGUI.backgroundTex = dt.dialogBackground;
                if (Player.inst)
                {
                    Player.inst.InterruptSkills();
                }
                GameC.PauseGame();

            }
            else Debug.LogWarning(dt.ToString() + " - dialog was empty!");
		} else
		{	
			// A dialog is already showing, so this request waits until EndDialog starts it.
			QueueDialog(dialogText);	
		}

	}

	public void QueueDialog(DialogText dialogText)
	{
		queuedDialogs.Add(dialogText);
	}

	void StartQueuedDialog()
	{
		if(queuedDialogs.Count > 0)
		{	
			// EndDialog has already set dialogOn to false, so this call starts the dialog instead
			// of queuing it again. An empty queued dialog is removed after its warning, and the
			// rest of the queue waits for the next EndDialog.
			StartDialog(queuedDialogs[0]);
			queuedDialogs.RemoveAt(0);
		}
	}

	void Update()
	{
		if(dialogOn)
		{
			// Called every frame; DialogGUI.SetText restarts its fade-in only when the string
			// changes.
			SetDialogText();
			if(dialog.canBeAdvanced)
			{
				if(EInput.GetButtonDown(enButton.submit))
				{
					dialog.Advance();
					
				}
			} else
			{
				// On a section's last page, input selects a follow-up instead of advancing.
				ChoiceMaking();
			}

			// Cancel ends the dialog from any page and passes cancel=true to the DialogText.
			if(EInput.GetButtonDown(enButton.cancel))
			{
				EndDialog(true);
			}
		}
	}
	
	void ChoiceMaking()
	{
		// Submit ends a section with no choices and follows the only child of a one-choice
		// section. With two or more choices, submit does nothing and a number key must be used.
		if(EInput.GetButtonDown(enButton.submit) && dialog.choices.Count == 0)
		{
			EndDialog();
		} else if(EInput.GetButtonDown(enButton.submit) && dialog.choices.Count == 1)
		{
			dialog = dialog.FollowUp(0);

		}
		
		// Keys 1 to 8 map to choices 0 to 7; for example, pressing 2 with three choices calls
		// FollowUp(1).
		for(int i = 0; i < dialog.choices.Count; i++)
		{
			if(Input.GetKeyDown(numberKeys[i]) && dialog.choices.Count > i)
			{
				dialog = dialog.FollowUp(i);

			}
		}

		// A follow-up with no pages, or the empty section FollowUp returns for a missing index,
		// ends the dialog in the same frame.
		if(!dialog.hasTexts)
		{
			EndDialog();
		}
	}

	void EndDialog(bool cancel = false)
	{
		// resultIndex comes from whichever section is current at the end, so it tells the
		// DialogText which branch was reached.
		dt.AfterDialogActions(dialog.resultIndex, cancel);
		dialogGUI.drawEnabled = false;
		dialogOn = false;
		if(Player.inst) Player.inst.abilityUseDelay = 0.2f;
		GameC.ResumeGame();

		// Sections titled Boss_Start, such as those DialogPrefab builds, also clear the camera's
		// dialogBoss.
		if(dialog.title == "Boss_Start")
		{CameraControl.inst.dialogBoss = null;}
		// Runs last, so the next dialog starts only after this one's state has been reset.
		StartQueuedDialog();
	}

	void SetDialogText()
	{
		dialogGUI.SetText(dialog.GetText);
	}
}

/// <summary>
/// Draws the current page in the centre of the screen, with a fade-in that restarts whenever
/// SetText receives a new string.
/// </summary>
public class DialogGUI : GUISection
{
	protected Rect dialogBgRect;
    protected Texture2D dialogBgTex;
    public Texture2D backgroundTex;
    protected Rect textRect;
	private string currentDialogText;
	private string currentDisplayedText;
	private float dialogStartTime;
	public DialogText currentDialog;

	public override void Init ()
	{
		base.Init ();
		style = GUIControl.inst.customSkin.GetStyle("dialog");
		currentDisplayedText = string.Empty;
	}

	public override void Draw ()
	{
		// Recomputed on each draw until the fade-in reaches the full string. If the text contains
		// a line break, the length of its first line is also passed to TextFadeIn.
		if(currentDisplayedText != currentDialogText)
		{
			int firstLength = 0;
			if(currentDialogText.Contains("\n"))
			{
				firstLength = currentDialogText.Split('\n')[0].Length;
			}
			currentDisplayedText = EGUI.TextFadeIn(currentDialogText, firstLength, Time.time - dialogStartTime, 50, "#00000000");
		}

		// Screen.width/2 is integer division; for example, 1000 px gives 500, and 1920 px gives
		// 960, which is capped at 600.
		float width = Mathf.Min(Screen.width/2, 600);
		// Height is measured on the full text rather than the partly faded one, so the box keeps
		// its size while the text appears.
		float height = style.CalcHeight(new GUIContent(currentDialogText), width);

		dialogBgRect = EGUI.CenteredRect(EGUI.screenRect.center, width, height);
		
		// Uses the same centre and size, so textRect equals dialogBgRect.
		textRect = EGUI.CenteredRect(dialogBgRect.center, width, height);

		if(backgroundTex){ EGUI.DrawScreenBackground(backgroundTex); }

		EGUI.DrawBoxWithOutlinedText(dialogBgRect, currentDisplayedText, "Press space to advance dialog or X to skip.", style, Color.black);

		// The continue hint appears only after the fade-in has finished.
		if(currentDisplayedText == currentDialogText)
		{
			Rect advanceNoticeRect = new Rect(dialogBgRect.xMax-270, dialogBgRect.yMax-10, 265, 40);
			EGUI.DrawOutlinedText(advanceNoticeRect, "<size=18>Press Space to continue</size>", style, Color.black, 1);
		}
	}

	public void SetText(string text)
	{
		// Resetting the start time only when the text changes stops the every-frame calls from
		// Update from restarting the fade.
		if(text != currentDialogText)
		{
			dialogStartTime = Time.time;
		}
		currentDialogText = text;
	}
}
