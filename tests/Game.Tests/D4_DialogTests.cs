using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// D4: DialogC: pages advance with Submit, choices by number, queued dialogs follow, the game pauses while one is open;
// the outpost's room-enter dialog on the way in.
public class D4_DialogTests
{
	// A door: two pages, then a choice of two follow-ups (result 1 or 2).
	class Door : DialogText
	{
		/// <summary>
		/// -1 until AfterDialogActions reports a result.
		/// </summary>
		public int result = -1;
		public bool? cancelled;

		public override void SetupDialogs()
		{
			// Each follow-up is one page with no choices; its number is the result it ends with.
			var open = new DialogSection(new List<string> { "The door creaks open." }, new List<string>(), new List<DialogSection>(), 1, "Open");
			var leave = new DialogSection(new List<string> { "You walk on." }, new List<string>(), new List<DialogSection>(), 2, "Leave");
			// The root: two pages, then the choices "Open" and "Leave" leading to open and leave.
			dialog = new DialogSection(new List<string> { "A door.", "Open it?" }, new List<string> { "Open", "Leave" }, new List<DialogSection> { open, leave }, 0, "Door");
		}

		public override void AfterDialogActions(int resultIndex, bool cancel)
		{
			result = resultIndex;
			cancelled = cancel;
		}
	}

	static void Press(KeyCode key)
	{
		EngineHost.Press(key);
		EngineHost.Frames(2);
	}

	static bool Shows(string start) { return EngineHost.ScreenTexts().Any(t => t.StartsWith(start)); }

	[Fact]
	public void OutpostDialogPagesWithSubmitWhileTheGamePauses()
	{
		Walk.IntoLevel();
		Assert.False(GameC.paused);
		Room outpost = Walk.Room(r => r is OutPostRoom);
		Walk.Into(outpost);
		// 40 frames pass before the text is checked on screen.
		EngineHost.Frames(40);

		Assert.True(GameC.paused);
		Assert.Equal("<b>The Outpost</b>\nA warden keeps watch by the fire.", DialogC.inst.dialog.GetText);
		Assert.True(Shows("<b>The Outpost</b>\nA warden keeps watch by the fire."));
		// The HUD is hidden while a dialog is open.
		Assert.False(GameC.inst.GetComponentInChildren<NsGUI.PlayerGUI>().GetComponent<Canvas>().enabled);
		Vector3 pos = Player.inst.pos;
		// W held for 10 frames must not move the paused player.
		EngineHost.SetKey(KeyCode.W, true);
		EngineHost.Frames(10);
		EngineHost.SetKey(KeyCode.W, false);
		Assert.Equal(pos, Player.inst.pos);

		Press(KeyCode.Return);
		EngineHost.Frames(40);
		Assert.True(Shows("He waves you over."));
		// Space submits too, ending on the last page.
		Press(KeyCode.Space);
		Assert.False(DialogC.inst.dialogOn);
		Assert.False(GameC.paused);
	}

	[Fact]
	public void ChoicesByNumberQueuedDialogsCancelAndAnEmptyDialog()
	{
		Walk.IntoLevel();
		var first = new Door();
		var second = new Door();
		DialogC.inst.StartDialog(first);
		DialogC.inst.StartDialog(second);   // queued while the first is open
		Assert.True(DialogC.inst.dialogOn);
		Assert.Same(second, DialogC.inst.queuedDialogs.Single());

		// The first page advances with Submit; the last page lists the choices; Submit does not pick one of two.
		Press(KeyCode.Return);
		Assert.Equal("Open it?\n1. Open\n2. Leave", DialogC.inst.dialog.GetText);
		// Submit on the choice page leaves it as it was.
		Press(KeyCode.Return);
		Assert.Equal("Open it?\n1. Open\n2. Leave", DialogC.inst.dialog.GetText);
		// Number 2 follows the second choice; its page ends the dialog with its result, and the queued one opens.
		Press(KeyCode.Alpha2);
		Assert.Equal("You walk on.", DialogC.inst.dialog.GetText);
		Press(KeyCode.Return);
		Assert.Equal(2, first.result);
		Assert.False(first.cancelled);
		Assert.True(DialogC.inst.dialogOn);
		Assert.True(GameC.paused);
		Assert.Empty(DialogC.inst.queuedDialogs);

		// Cancel ends the second at once.
		Press(KeyCode.Escape);
		Assert.True(second.cancelled);
		Assert.False(DialogC.inst.dialogOn);
		Assert.False(GameC.paused);

		// An empty dialog is reported and does not open.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// A plain DialogText sets up no sections.
		try { DialogC.inst.StartDialog(new DialogText()); }
		finally { Console.SetOut(console); }
		Assert.Contains("dialog was empty!", log.ToString());
		Assert.False(DialogC.inst.dialogOn);
		Assert.False(GameC.paused);
	}
}
