/*
 * Debug input: P starts the assigned dialog, and the Map and Inventory buttons show their name as
 * floating text over the player.
 */
using UnityEngine;

public class TESTDialogStarter : MonoBehaviour 
{
	public DialogPrefab dialog;
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.P))
		{	
			DialogC.inst.StartDialog(dialog.dialogText);
		}
		if(Input.GetButtonDown("Map"))
		{
			FloatingScreenText.Create("Map", EGUI.WorldToScreen(Player.inst.pos), 16);
		} 
		if(Input.GetButtonDown("Inventory"))
		{
			FloatingScreenText.Create("Inventory", EGUI.WorldToScreen(Player.inst.pos), 16);
		}
	}	
}
