/*
 * Shows one warning page before a level change. Unless the dialog was cancelled, it then moves on,
 * either through GameC's next-level logic or to the named scene.
 */
using UnityEngine;
using System.Collections.Generic;


public class Dx_SceneChange : DialogText {
	
	private string sceneName;
	private bool nextSceneFromGamec;

	public Dx_SceneChange(string SceneName, bool NextSceneFromGamec):base()
	{
		sceneName = SceneName;
		nextSceneFromGamec = NextSceneFromGamec;
	}


	public override void SetupDialogs()
	{
		dialog = new DialogSection();
		List<string> texts = new List<string> {
			"The path to the next underground level begins here. There is no turning back.",
		};
		dialog.texts = texts;
	}

	public override void AfterDialogActions(int resultIndex, bool cancel)
	{
		if(cancel)
		{
			return;
		}
		// Any exception from the level change is logged only as a missing scene, and PauseGame
		// runs in either case.
		try
		{
			if(nextSceneFromGamec)
			{
				GameC.inst.NextLevel(false);
			} else
			{
				GameC.inst.ChangeLevel(sceneName, true, true);
			}
			
		} catch
		{
			Debug.LogWarning("Scene not found!!");
		}
		GameC.PauseGame();
	}
}
