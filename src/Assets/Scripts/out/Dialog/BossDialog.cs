/*
 * Dialog components for special moments. A boss dialog takes its entity's name as title, and a
 * starter opens a dialog prefab when its entity dies. SpecialDialog is a full-screen sequence of
 * text phases over background images that advances on submit and ends on cancel or after the last
 * phase. FinalBossDialog delays and fades it in, then loads the credits, and GameStartDialog moves
 * to the next level when done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NsInput;

public class BossDialog : DialogPrefab
{
	void Start()
	{
		Entity e = GetComponent<Entity>();
		if(e)
			title = e.entityName;
	}
}

public class DeathDialogStarter : MonoBehaviour 
{
	Entity ent;
	bool used;
	public GameObject specialDialogPrefab;
	
	void Start()
	{
		ent = GetComponent<Entity>();
	}
	
	void Update()
	{
		// Polled every frame; the used flag makes the pause and dialog happen once.
		if(!used && !ent.alive)
		{
			used = true;
			GameC.PauseGame();
			Instantiate(specialDialogPrefab);
		}
	}
}

public class FinalBossDialog : SpecialDialog
{
	protected override void Start ()
	{
		// Coroutines run on DialogC, so they keep going after this component is disabled or
		// destroyed.
		DialogC.inst.StartCoroutine(FadeIn());
	}
	
	IEnumerator FadeIn()
	{
		float time = 0;
		currentAlpha = 0;
		while(time < 0.5f) {
			time += Time.deltaTime;
			yield return null;
		}
		// Init runs only after a 0.5 s wait, and Update ignores input until then. The background
		// then fades in at 0.7 per second, about 1.4 s to full.
		GameC.PauseGame();
		Init();
		while(currentAlpha < 1f) {
			currentAlpha += Time.deltaTime * 0.7f;
			yield return null;
		}
	}	
	
	IEnumerator End()
	{
		float time = 0;
		while(time < 0.5f) {
			time += Time.deltaTime;
			yield return null;
		}
		base.Finished();
		GameC.PauseGame();
	}
	
	protected override void Finished ()
	{
		GameC.inst.gameCleared = true;
		// Disabling stops Update from reading input while End waits 0.5 s before removing the
		// dialog.
		enabled = false;
		DialogC.inst.StartCoroutine(End());
		GameC.inst.ChangeLevel("Credits", false, true);
	}
}

public class GameStartDialog : SpecialDialog
{
	protected override void Finished ()
	{
		base.Finished ();
		GameC.inst.NextLevel(false);
	}
}

public class SpecialDialog : MonoBehaviour, IDrawable
{
	/// <summary>
	/// Stops drawing once the Credits scene is loaded.
	/// </summary>
	public bool drawEnabled { 
		get {
			return Application.loadedLevelName != "Credits"; 
		} 
		set {}	
	}
		
	[System.Serializable]
	public struct DialogPhase
	{
		public string texts;
		public Texture2D bgImage;
	}
	
	public GUIStyle style;
	public DialogPhase[] dialogPhases;
	public float textYPos = 0.5f;	
	int dialIndex;
	Texture2D activeImage;
	protected float currentAlpha = 1;
	string currentlyDisplayedText;
	float currentTextStartTime;
	bool initialized;
	
	protected virtual void Start ()
	{
		Init();
		currentAlpha = 1;
	}
	
	protected void Init()
	{
		GUIControl.Add(this);
		activeImage = dialogPhases[0].bgImage;
		currentTextStartTime = 0;
		initialized = true;
		GUIControl.inst.HideMenues();
	}
	
	void Update ()
	{
		if(!initialized) return;
		
		if(EInput.GetButtonDown(enButton.cancel))
			Finished();	
		else if(EInput.GetButtonDown(enButton.submit))
		{
			// With three phases, submit on index 2 finishes instead of advancing.
			if(dialIndex >= dialogPhases.Length - 1)
			{
				Finished();
				return;	
			}
			else
			{
				dialIndex++;
				currentTextStartTime = Time.time;
				// A phase without its own image keeps the previous background.
				if(dialogPhases[dialIndex].bgImage != null)
					activeImage = dialogPhases[dialIndex].bgImage;
			}
		}
	}
	
	public void Draw ()
	{
		EGUI.DrawScreenBackground(activeImage, new Color(1,1,1,currentAlpha));
		
		// The text box is 70% of screen width and half its height, centred textYPos times the
		// screen rect height below the centre.
		Rect r = EGUI.CenteredRect(EGUI.screenRect.center + Vector2.up * EGUI.screenRect.height*textYPos, Screen.width*0.7f, Screen.height*0.5f);
		currentlyDisplayedText = EGUI.TextFadeIn(dialogPhases[dialIndex].texts, 0, Time.time-currentTextStartTime, 35, "#00000000");
		EGUI.DrawOutlinedText(r, currentlyDisplayedText, style, Color.black, 2);
		EGUI.DrawOutlinedText(new Rect(Screen.width/2,Screen.height-100,300,50), "<size=24>Press Space to Continue</size>", "Label", Color.black, 1);
	}
	
	protected virtual void Finished()
	{
		GUIControl.Remove(this);
		Destroy(this);
	}
}
