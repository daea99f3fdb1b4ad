using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// D7: U/I zoom the following camera in and out, O/P tilt it; F6 writes a screenshot file and says "Screen saved".
public class D7_CameraTests
{
	static float Distance() { return Vector3.Distance(CameraControl.inst.pos, Player.inst.pos); }

	static void Hold(KeyCode key, int frames)
	{
		EngineHost.SetKey(key, true);
		EngineHost.Frames(frames);
		EngineHost.SetKey(key, false);
		EngineHost.Frames(30);   // the camera eases after the player
	}

	[Fact]
	public void CameraKeysZoomAndTiltAndF6SavesAScreenshot()
	{
		Walk.IntoLevel();
		EngineHost.Frames(30);
		float far = Distance();
		Hold(KeyCode.U, 10);
		float near = Distance();
		// A one-unit margin keeps leftover easing from passing as a zoom.
		Assert.True(near < far - 1, near + " < " + far);
		Hold(KeyCode.I, 20);
		Assert.True(Distance() > near + 1);

		float tilt = CameraControl.inst.transform.rotation.eulerAngles.x;
		Hold(KeyCode.O, 30);   // towards the horizon
		float raised = CameraControl.inst.transform.rotation.eulerAngles.x;
		// Euler x reads 0 to 360, so this holds only while the tilt stays on one side of zero;
		// raising lowers it.
		Assert.True(raised < tilt - 5, raised + " < " + tilt);
		Hold(KeyCode.P, 30);   // back down
		Assert.True(CameraControl.inst.transform.rotation.eulerAngles.x > raised + 5);

		EngineHost.Press(KeyCode.F6);
		EngineHost.Frames(1);
		Assert.Contains("Screen saved", EngineHost.ScreenTexts());
		string[] shots = Directory.GetFiles(Path.Combine(Play.dataFolder, "Screenshots"), "Dragonpath_scrnshot_*.png");
		// Exactly one file is expected, so the screenshot folder must start empty.
		Assert.Single(shots);
		Assert.True(new FileInfo(shots[0]).Length > 0);
	}
}
