using System.Linq;
using NsGUI;
using NsMap;
using UnityEngine;
using Xunit;

// A1: from the main menu, Start Game runs the intro (D0_Intro) and then the first level of chapter 1.
public class A1_NewCampaignTests
{
	[Fact]
	public void StartGameRunsTheIntroIntoAGeneratedFirstLevel()
	{
		Play.Start();
		Assert.Contains("Start Game", EngineHost.ScreenTexts());

		EngineHost.Click("Start Game");
		// Both the scene and its prompt, so the dialog has drawn its first page.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "D0_Intro" && EngineHost.ScreenTexts().Contains("<size=24>Press Space to Continue</size>"), 300));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameStartDialog>());

		// Submit through the story pages, then through the level-start dialog if the level has one.
		Assert.True(Play.StepUntil(() => Application.loadedLevelName == "FullRandomGeneration" && GameC.activeRoom, 600, KeyCode.Return));
		Assert.True(Play.StepUntil(() => !DialogC.inst.dialogOn, 100, KeyCode.Return));
		// Two frames after the dialog closes, for the level to settle.
		EngineHost.Frames(2);

		// The initializer removes itself once it has set the level up; its start room stays the active one.
		Room start = SceneInitializer.inst.startRoom;
		Assert.Equal(enRoomType.entrance, start.roomType);
		Assert.Same(start, GameC.activeRoom);
		// The player stands inside the start room.
		Assert.Same(start, Room.RoomContainingPoint(Player.inst.pos));

		PlayerGUI hud = GameC.inst.GetComponentInChildren<PlayerGUI>();
		Assert.True(hud.GetComponent<Canvas>().enabled);
		// Whole numbers, cut down by the int cast: 99.6 of 120 health reads "99/120".
		Assert.Equal(string.Format("{0}/{1}", (int)Player.inst.health.amount, (int)Player.inst.health.max), hud.healthText.text);
		Assert.Contains(hud.healthText.text, EngineHost.ScreenTexts());
	}
}
