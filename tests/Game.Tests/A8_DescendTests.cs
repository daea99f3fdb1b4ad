using System.Linq;
using UnityEngine;
using Xunit;

// A8: the level exit (SceneTransitioner, in the boss room) is refused while the room is in combat; once it is clear,
// F and the confirm dialog (Dx_SceneChange) lead through the loading screen to the next level.
public class A8_DescendTests
{
	[Fact]
	public void TheExitLeadsToTheNextLevelOnceTheBossRoomIsClear()
	{
		Play.IntoFirstLevel();
		EngineHost.Frames(15);
		Enemy boss = AFlow.ToBossRoom();
		// While the boss lives the room is in combat, so F at the exit must open no dialog.
		EngineHost.Press(KeyCode.F);
		EngineHost.Frames(2);
		Assert.False(DialogC.inst.dialogOn);

		Player.inst.DoDamage(boss, 9999f, enAttackType.reaction);
		Assert.True(Play.StepUntil(() => EngineHost.ScreenTexts().Contains("Press F: Gaze down the descending path"), 60));
		EngineHost.Press(KeyCode.F);
		EngineHost.Frames(2);
		Assert.True(DialogC.inst.dialogOn);
		// Return is pressed while stepping; it confirms the dialog that leads to the loading
		// screen.
		Assert.True(Play.StepUntil(() => GameC.isLoadingScreen, 120, KeyCode.Return));
		Assert.True(Play.StepUntil(AFlow.InLevel, 300));
		// Descending from the first level gives chapter 1 with level 2 next.
		Assert.Equal(1, GameC.inst.chapterIndex);
		Assert.Equal(2, GameC.inst.nextLevelIndex);
	}
}
