/*
 * Checks how ScreenManager maps camera rects and GUI matrices into the 800-pixel 4:3 band of a
 * 1200x600 window, and that a 1600x1200 window drops the box.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void BaseRectsAndGuiPlacesFitInsideTheBandAndAMatchingShapeUnboxes()
	{
		Play.Fresh();
		Play.Lines("wait 0.2", "screen 1200 600", "wait 0.2");
		Camera camera = Play.Get<Camera>("PlayerCamera");
		// The rect's x 0.5 and width 0.5 map into the band that starts at pixel 200, giving x (200
		// + 400)/1200 = 0.5 and width 400/1200 = 1/3. The GUI matrix for the band's centre puts
		// the origin at 600,300 and scales by the given 2.
		Play.Get<ScreenManagerCamera>("PlayerCamera").ChangeRect(new Rect(0.5f, 0, 0.5f, 1));
		Assert.Equal(0.5f, camera.rect.x, 4);
		Assert.Equal(1 / 3f, camera.rect.width, 4);
		Matrix4x4 matrix = ScreenManager.GetGuiMatrix(new Vector2(0.5f, 0.5f), 2, 0);
		Assert.Equal(600, matrix.MultiplyPoint3x4(Vector3.zero).x, 3);
		Assert.Equal(300, matrix.MultiplyPoint3x4(Vector3.zero).y, 3);
		Assert.Equal(602, matrix.MultiplyPoint3x4(Vector3.right).x, 3);
		string screen = Play.Lines("screen 1600 1200", "wait 1");
		Assert.DoesNotContain("camera ScreenManager", screen);
		Assert.Contains("camera ConsoleCamera (0.00, 0.00, 1.00, 1.00)", screen);
		Assert.Contains("label 240,40 Welcome", screen);
	}
}
