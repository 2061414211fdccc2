/*
 * Drives the console's buttons, the volume knob, the level selector and a side panel through
 * Play's scripted lines and EngineHost's mouse calls. It then checks the printed screen, the prefs
 * file and the transforms. Each test starts from Play.Fresh, so no prefs file exists until a
 * control saves one.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ControlTests
{
	/// <summary>
	/// Reads the top edge of the button shadow's UV, used here as the pressed mark: 1 - 68/1024
	/// when in and 1 - 4/1024 when out, a shift of 64/1024.
	/// </summary>
	private static float ShadowTop(string button) =>
		GameObject.Find(button).transform.Find("ButtonShadow").GetComponent<MeshFilter>().mesh.uv[2].y;

	[Fact]
	public void ButtonsLockUnlockShareOneActiveSlotAndWaitForTheInterlock()
	{
		Play.Fresh();
		Assert.DoesNotContain("sound", Play.Lines("wait 0.3", "click HelpButton"));
		Play.Lines("wait 2");
		Assert.Contains("sound HelpButton ButtonIn", Play.Lines("click HelpButton"));
		Assert.Equal(1 - 68f / 1024, ShadowTop("HelpButton"), 4);
		// While Help is in, a Start click prints nothing at all, because the buttons share one
		// active slot.
		Assert.DoesNotContain("StartButton", Play.Lines("wait 1", "click StartButton"));
		Assert.Contains("page :", Play.Lines("wait 0.5"));
		Assert.Contains("sound HelpButton ButtonOut", Play.Lines("click HelpButton"));
		Assert.Equal(1 - 4f / 1024, ShadowTop("HelpButton"), 4);
		// The quit button locks itself but never unlocks by a click.
		Play.Get<ConsoleButtonAction>("QuitButton").UnlockButton();
		Assert.Contains("sound StartButton ButtonIn", Play.Lines("wait 1", "click StartButton"));
	}

	[Fact]
	public void KnobMapsAHundredPixelsToTheRangeClampsAndSavesOnlyOnRelease()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click InPanelLt");
		GameObject knob = GameObject.Find("MasterVolumeKnob");
		// Press, one frame, then a 10-pixel downward move: at a hundred pixels per full range that
		// is -0.1, taking the volume from its starting 0.8 to 0.7.
		EngineHost.Press(knob);
		EngineHost.Frame();
		EngineHost.MoveMouse(new Vector3(0, -10, 0));
		EngineHost.Frame();
		Assert.Equal(0.7f, AudioListener.volume, 4);
		Assert.False(File.Exists("PlayerPrefs.txt"));
		EngineHost.Release();
		EngineHost.Frame();
		Assert.Contains("UserPrefs_AudoiVolumeMaster\t0.7", File.ReadAllText("PlayerPrefs.txt"));
		// A 500-pixel drag overshoots both ends: the volume clamps to 1 and 0, and the knob turns
		// to 210 and 150 degrees, a 60-degree sweep for the whole range.
		Assert.Contains("listener volume 1.00", Play.Lines("drag MasterVolumeKnob 500"));
		Assert.Equal(210, knob.transform.localEulerAngles.z, 2);
		Assert.Contains("listener volume 0.00", Play.Lines("drag MasterVolumeKnob -500"));
		Assert.Equal(150, knob.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void SelectorStepsEveryTenPixelsRoundsAndClampsToThreeSteps()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click InPanelRt");
		Transform knob = GameObject.Find("GameLevelKnob").transform;
		// From the saved level 2, -4 pixels round to no step, so there is no click but the level
		// is still saved. A further -6 rounds to one step, level 1 at 15 degrees, and +100 clamps
		// at level 3 at 315, so each step up lowers the angle by 30 degrees.
		Assert.DoesNotContain("Click", Play.Lines("drag GameLevelKnob -4"));
		Assert.Contains("UserPrefs_GameLevel\t2", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Contains("sound GameLevelKnob Click", Play.Lines("drag GameLevelKnob -6"));
		Assert.Contains("UserPrefs_GameLevel\t1", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal(15, knob.localEulerAngles.z, 2);
		Play.Lines("drag GameLevelKnob 100");
		Assert.Contains("UserPrefs_GameLevel\t3", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal(315, knob.localEulerAngles.z, 2);
	}

	[Fact]
	public void PanelStaysOpenWhileTheMouseIsOverItAndClosesItsHoldTimeAfter()
	{
		Play.Fresh();
		Transform knob = GameObject.Find("GameLevelKnob").transform;
		Play.Lines("wait 2", "click InPanelRt");
		Assert.Equal(0, knob.localPosition.x);
		// The console camera looks at the console from 10 units away; the panel is 3 units right.
		EngineHost.MoveMouse(new Vector3(400 + 3 / 5.7735f * 300, 300, 0));
		Play.Lines("wait 5");
		Assert.Equal(0, knob.localPosition.x);
		EngineHost.MoveMouse(Vector3.zero);
		// After the mouse leaves, the panel holds for about three seconds: it is still out at 2.9,
		// and by 3.1 it has played its sound at 0.50 and moved the knob to x 1.
		Play.Lines("wait 2.9");
		Assert.Equal(0, knob.localPosition.x);
		Assert.Contains("sound InPanelRt Panel 0.50", Play.Lines("wait 0.2"));
		Assert.Equal(1, knob.localPosition.x);
	}
}
