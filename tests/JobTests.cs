/*
 * Plays whole user sessions across scene rebuilds. Scene.Build without Play.Fresh keeps
 * PlayerPrefs.txt, so a rebuilt scene shows what the previous one saved. The tests cover the
 * volume and level knobs, the music player, full and failed games, the score table, window shapes
 * and the noise screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void MasterVolumeKnobComesOutSetsTheListenerAndIsSaved()
	{
		Play.Fresh();
		Transform knob = GameObject.Find("MasterVolumeKnob").transform;
		Play.Lines("wait 2", "click InPanelLt", "wait 0.5");
		Assert.Equal(0, knob.localPosition.x);
		// From the 0.8 start, -30 pixels give 0.50. The knob retracts to x -1 four seconds later,
		// and the rebuilt scene restores 0.50 from the file.
		Assert.Contains("listener volume 0.50", Play.Lines("drag MasterVolumeKnob -30"));
		Assert.Contains("UserPrefs_AudoiVolumeMaster\t0.5", File.ReadAllText("PlayerPrefs.txt"));
		Play.Lines("wait 4");
		Assert.Equal(-1, knob.localPosition.x);
		Scene.Build();
		Assert.Contains("listener volume 0.50", Play.Lines("wait 1"));
	}

	[Fact]
	public void MusicVolumeReachesThePlayingMusicAndTheNext()
	{
		Play.Fresh();
		Play.Lines("wait 2", "key 3 6", "wait 1", "click BgmButton", "wait 2");
		// Opening the left panel reports the music at 0.30; +20 pixels raise it to 0.50 at once,
		// and the next scene's music starts at 0.50.
		Assert.Contains("playing BgmPlayer(Clone) Bgm 0.30", Play.Lines("click InPanelLt"));
		Assert.Contains("playing BgmPlayer(Clone) Bgm 0.50", Play.Lines("drag BgmVolumeKnob 20"));
		Scene.Build();
		Assert.Contains("playing BgmPlayer(Clone) Bgm 0.50", Play.Lines("wait 2", "key 3 6", "wait 1", "click BgmButton", "wait 2"));
	}

	[Fact]
	public void GameLevelIsSavedAndUsedByTheNextGame()
	{
		Play.Fresh();
		// -20 pixels from level 2 save level 0, and the first vital of the next game gets level
		// 0's 0.5 radius.
		Play.Lines("wait 2", "click InPanelRt", "drag GameLevelKnob -20");
		Assert.Contains("UserPrefs_GameLevel\t0", File.ReadAllText("PlayerPrefs.txt"));
		Play.Lines("click StartButton", "wait 8");
		EnemyVital vital = Play.All<EnemyVital>()[0];
		Assert.Equal(0.5f, vital.GetComponent<CapsuleCollider>().radius);
	}

	[Fact]
	public void MusicPlayerComesForwardPlaysCountsAndFadesOut()
	{
		Play.Fresh();
		// The music button is out of reach until keys 3 and 6, held together, bring it to z 0.
		// Playing replaces the welcome text, and the readout at 110,200 goes from 0.01 to 1.0. A
		// second click fades the music to 0.1, stops it within four more seconds and brings the
		// welcome text back.
		Assert.Equal("out of reach BgmButton\n", Play.Lines("wait 2", "click BgmButton"));
		Assert.Contains("Welcome", Play.Lines("wait 1", "key 3 6", "wait 1", "keyup 3 6"));
		Assert.Equal(0, GameObject.Find("BgmButton").transform.localPosition.z);
		string screen = Play.Lines("click BgmButton", "wait 3");
		Assert.DoesNotContain("Welcome", screen);
		Assert.Contains("label 110,200 0.01", screen);
		Assert.Contains("label 110,400 縦穴の拍子", screen);
		Assert.Contains("label 110,200 1.0", Play.Lines("wait 4.6"));
		screen = Play.Lines("click BgmButton", "wait 2");
		Assert.Contains("playing BgmPlayer(Clone) Bgm 0.1", screen);
		Assert.DoesNotContain("Welcome", screen);
		screen = Play.Lines("wait 4");
		Assert.DoesNotContain("playing BgmPlayer", screen);
		Assert.Contains("Welcome", screen);
	}

	[Fact]
	public void AGamePlayedToTheEndIsCleared()
	{
		Play.Fresh();
		string screen = Play.Lines("wait 2", "click StartButton", "wait 1");
		Assert.Contains("camera PrologueCamera", screen);
		Assert.DoesNotContain("Welcome", screen);
		Assert.False(GameObject.Find("BlackScreen"));
		screen = Play.Lines("wait 30");
		Assert.Contains("label 20,20 深度：48.", screen);
		Assert.Contains("label 420,20 得点：100", screen);
		Assert.Contains("playing BgmPlayer(Clone) Bgm", screen);
		// The full run reaches its epilogue within four minutes; the goal light reaches 1.00, and
		// the clear label shows 195,025 with the new-record marker.
		Assert.Contains("camera EpilogueCamera", Play.Until("EpilogueCamera", 240));
		Assert.NotNull(Play.Until("goal light 1.00", 10));
		screen = Play.Until("ゲームクリア", 5);
		Assert.Contains("label 120,20 ゲームクリア　得点：195,025", screen);
		Assert.Contains("<更新", screen);
		Assert.Contains("camera PrologueCamera", Play.Lines("wait 1", "click StartButton", "wait 1"));
	}

	[Fact]
	public void AnEnemyReachingThePlayerFailsTheRun()
	{
		Play.Fresh();
		// A single Fire press at 8 s leaves the guns off, so an enemy reaches the player. A score
		// of 0 gets no record heading, and Start answers clicks again.
		Play.Lines("wait 2", "click StartButton", "wait 8", "button Fire", "wait 0.1", "buttonup Fire");
		Assert.NotNull(Play.Until("label 20,20 ゲーム失敗", 40));
		string screen = Play.Until("label 120,20 ゲーム失敗　得点：0", 5);
		Assert.NotNull(screen);
		Assert.DoesNotContain("高得点記録", screen);
		Assert.Contains("sound StartButton ButtonIn", Play.Lines("click StartButton"));
	}

	[Fact]
	public void ARankedResultIsMarkedSavedAndShownAtTheNextStart()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click StartButton", "wait 14", "button Fire", "wait 0.1", "buttonup Fire");
		// A run with the press at 14 s scores 3,470 and is marked as new. After a rebuild the
		// score heads the table at the start, without the marker.
		string screen = Play.Until("得点：3,470", 45);
		Assert.Contains("label 120,62  / 3,470", screen);
		Assert.Contains("<更新", screen);
		Scene.Build();
		screen = Play.Lines("wait 2");
		Assert.Contains("【高得点記録】 /   1:", screen);
		Assert.Contains("label 120,62  / 3,470", screen);
		Assert.DoesNotContain("<更新", screen);
	}

	[Fact]
	public void AnotherWindowShapeBoxesTheCamerasAndMovesTheGui()
	{
		Play.Fresh();
		// The 4:3 view is boxed inside the window. At 1200x600 it is 800 pixels wide, so x =
		// 200/1200 = 0.17, the width is 0.67 and the welcome label moves 200 pixels right. At
		// 800x1200 it is 600 high, giving y 0.25, height 0.5 and a 300-pixel drop.
		string screen = Play.Lines("wait 2", "screen 1200 600", "wait 0.2");
		Assert.Contains("camera ConsoleCamera (0.17, 0.00, 0.67, 1.00)", screen);
		Assert.Contains("camera ScreenManager (0.00, 0.00, 1.00, 1.00)", screen);
		Assert.Contains("label 320,20 Welcome", screen);
		screen = Play.Lines("screen 800 1200", "wait 0.2");
		Assert.Contains("camera ConsoleCamera (0.00, 0.25, 1.00, 0.50)", screen);
		Assert.Contains("label 120,320 Welcome", screen);
	}

	[Fact]
	public void NoiseScreenShowsANewWindowEveryFrame()
	{
		Play.Fresh();
		Mesh mesh = Play.Get<MeshFilter>("NoizeScreen").mesh;
		// Vertex 0's UV must change between one 0.02 s wait and the next, and every u stays within
		// 0 to 1.
		Play.Lines("wait 0.1");
		Vector2[] before = mesh.uv;
		Play.Lines("wait 0.02");
		Assert.NotEqual(before[0], mesh.uv[0]);
		foreach (Vector2 uv in mesh.uv) Assert.InRange(uv.x, 0, 1);
	}
}
