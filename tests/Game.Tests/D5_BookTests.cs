/*
 * Walks to the outpost, sets the player beside its book, checks the F prompt, then presses F and
 * checks the dialog's text, both as set and as drawn on screen, and that closing it unpauses the
 * game.
 */
using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// D5: the outpost's book, read with F, shows its DialogPrefab's text.
public class D5_BookTests
{
	[Fact]
	public void ReadingTheOutpostsBookShowsItsText()
	{
		Walk.IntoLevel();
		Room outpost = Walk.Room(r => r is OutPostRoom);
		Walk.To(outpost);
		Book book = outpost.GetComponentInChildren<Book>();
		// One unit behind the book on z; the two frames that follow give the read prompt time to
		// appear.
		Player.inst.transform.position = book.pos + new Vector3(0, 0, -1);
		EngineHost.Frames(2);
		Assert.Contains("Press F: Read the old book", EngineHost.ScreenTexts());

		EngineHost.Press(KeyCode.F);
		EngineHost.Frames(1);
		Assert.True(DialogC.inst.dialogOn);
		Assert.Equal("<b>An Old Book</b>\nThe dead do not rest in the crypt.", DialogC.inst.dialog.GetText);
		EngineHost.Frames(40);
		Assert.Contains(EngineHost.ScreenTexts(), t => t == "<b>An Old Book</b>\nThe dead do not rest in the crypt.");
		Walk.CloseDialogs();
		Assert.False(GameC.paused);
	}
}
