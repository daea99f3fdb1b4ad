using System.Collections.Generic;
using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// D2: MapGUI draws the random level's rooms (each names its kind under the mouse); the map button hides and shows it.
public class D2_MapTests
{
	// The tooltips met by the mouse swept over the screen's top right, where the map stands.
	static Dictionary<string, Vector3> Sweep()
	{
		var seen = new Dictionary<string, Vector3>();
		// 30-pixel grid: x 950 to 1250, y 350 to 710, 11 by 13 = 143 mouse positions.
		for (int x = 950; x < 1280; x += 30)
			for (int y = 350; y < 720; y += 30)
			{
				EngineHost.SetMousePosition(new Vector3(x, y, 0));
				EngineHost.Step();
				// A text seen again keeps its last position.
				foreach (string t in EngineHost.ScreenTexts()) seen[t] = new Vector3(x, y, 0);
			}
		return seen;
	}

	[Fact]
	public void MapShowsTheLevelsRoomsAndTheMapButtonTogglesIt()
	{
		Walk.IntoLevel();
		Assert.True(MapGUI.inst.drawEnabled);
		Assert.Equal(Object.FindObjectsOfType<Room>().Length, MapGUI.inst.rooms.Length);
		Assert.Contains(GameC.activeRoom, MapGUI.inst.rooms);
		Dictionary<string, Vector3> seen = Sweep();
		foreach (Room r in MapGUI.inst.rooms) Assert.Contains(r.roomType.ToString(), seen.Keys);

		EngineHost.Press(KeyCode.M);
		EngineHost.Step();
		Assert.False(MapGUI.inst.drawEnabled);
		// Back to a spot where "entrance" showed: hidden, the map gives no tooltip there.
		EngineHost.SetMousePosition(seen["entrance"]);
		EngineHost.Step();
		Assert.DoesNotContain("entrance", EngineHost.ScreenTexts());
		EngineHost.Press(KeyCode.M);
		EngineHost.Step();
		Assert.True(MapGUI.inst.drawEnabled);
	}
}
