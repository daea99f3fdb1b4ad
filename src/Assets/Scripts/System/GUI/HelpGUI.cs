/*
 * Draws testing tools in battle scenes when testing mode is on: a Tools button toggles a column of
 * buttons for skipping levels, jumping to the boss room, taking damage, and gaining gear, loot or
 * every item, and, when a WriteInfoToTextFile instance exists, buttons that write item, entity and
 * campaign data. The component registers itself with GUIControl on Start, and GUIControl draws it
 * only while no dialog is open.
 */
using UnityEngine;
using System;
using System.Linq;
using NsGear;

public class HelpGUI : Singleton<HelpGUI>, IDrawable {
	public NsQuest.Quest[] quests;

	public void Start() {
		// A duplicate removes only this component and never registers.
		if ( inst != this ) { Destroy( this ); return; }

		GUIControl.Add( this );
	}

	public void UpdateQuestList() {
		quests = FindObjectsOfType<NsQuest.Quest>().Where( q => !q.hiddenQuest ).ToArray();
	}

	/// <summary>
	/// The setter discards values, so visibility depends only on dialog and scene state.
	/// </summary>
	public bool drawEnabled { get { return !DialogC.inst.dialogOn && GameC.isBattleScene; } set { } }
	public void Draw() {
		if (GameC.isBattleScene && GameC.inst.testingMode) {
			TestingButtonsDraw();
		}
	}

	bool showFileButtons = false;
	bool showTestingButtons = false;

	void TestingButtonsDraw() {
		if (GUI.Button(new Rect(5, 150, 50, 25), "Tools")) {
			showTestingButtons = !showTestingButtons;
		}
		// The layout area sits just below the Tools button, which is drawn outside it at a fixed
		// position.
		GUILayout.BeginArea(new Rect(5, 175, 200, 300));
        if (Player.inst && GameC.isBattleScene && showTestingButtons) {
            Player player = Player.inst;

            if (GUILayout.Button("Skip to next level")) {
                GameC.inst.NextLevel();
            }
            if (GUILayout.Button("Teleport to boss room")) {
                var bossRoom = FindObjectsOfType<Room>().Where(r => r.isBossRoom);
                if (bossRoom.Count() > 0) {
                    var room = bossRoom.First();
                    // The current room is left before the first boss room found is entered.
                    GameC.activeRoom.LeaveRoom();
                    room.EnterRoom();
                } else {
                    Debug.Log("No boss room found");
                }
            }
            if (GUILayout.Button("Take damage")) {
                // The player is passed as its own damage source.
                player.DoDamage(player, 999f, enAttackType.reaction);
            }
            if (GUILayout.Button("Gain OP skill")) {
                player.gearManager.EquipGear( Instantiate( DefaultStuff.inst.prefabs.playerOpShrinebuff.gameObject ).GetComponent<Gear>() );
            }
            if (GUILayout.Button("Gain essence & gold")) {
                player.loot.AddLoot( new Loot( 15f, 15f, 0, 0) );
				FloatingText.NonDamageText( "Greed is good", player.pos + UnityEngine.Random.onUnitSphere, 24, 1.0f, true, true, 2f );
            }
			if (GUILayout.Button("Get ALL items")) {
				foreach ( Item item in IDManager.inst.AllItems() ) {
					Item.CreateAndAddToInventory( item, player );
				}
				FloatingText.NonDamageText( "Encumbered. Probably. Or not.", player.pos + UnityEngine.Random.onUnitSphere, 24, 1.5f, true, true, 2f );
			}
        }
		// The file-data buttons are shown whenever the writer exists, whether or not the Tools
		// list is open.
		if (WriteInfoToTextFile.inst != null) {
			if (GUILayout.Button("Toggle file buttons")) {
				showFileButtons = !showFileButtons;
			}
			if (showFileButtons) {
				GUILayout.Label("-Write data-");
				if (GUILayout.Button("Items")) {
					WriteInfoToTextFile.inst.WriteItemSets();
				}
				if (GUILayout.Button("Entities")) {
					WriteInfoToTextFile.inst.WriteEntities();
				}
				if (GUILayout.Button("Campaign")) {
					WriteInfoToTextFile.inst.WriteCampaign();
				}
	
			}
		}
		GUILayout.EndArea();
	}
}
