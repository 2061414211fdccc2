/*
 * Checks that the world controller's phase calls take effect only in order, and that the player's
 * crash and gun calls are ignored outside play. It drives the controllers directly and reads
 * music, camera and depth labels from the screen.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void WorldPhasesAdvanceOnlyInOrder()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click StartButton", "wait 0.5");
		GameWorldController world = Play.All<GameWorldController>()[0];
		// These early calls, made one second into the prologue, bring no music and no depth label;
		// four seconds later the game starts on its own. Later, an epilogue request followed by a
		// shaft reset shows no epilogue camera.
		world.PrologueTiming(2);
		world.GameTiming(1, 0);
		world.GameFailed();
		string screen = Play.Lines("wait 1");
		Assert.DoesNotContain("BgmPlayer", screen);
		Assert.DoesNotContain("深度", screen);
		screen = Play.Lines("wait 4");
		Assert.Contains("playing BgmPlayer", screen);
		Assert.Contains("label 20,20 深度：", screen);
		world.GameTiming(2, 0);
		world.EpilogueTiming(1);
		Play.Get<GameShaftController>("GameShaft").ReadyGame();
		Assert.DoesNotContain("EpilogueCamera", Play.Lines("wait 1"));
		Assert.Contains("label 20,20 深度：", Play.Lines("wait 1"));
	}

	[Fact]
	public void ACrashCountsOnlyWhilePlaying()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click StartButton", "wait 1");
		GamePlayerController player = Play.Get<GamePlayerController>("GamePlayer");
		// The first crash, one second into the run, is ignored; the one five seconds later fails
		// the game within a second.
		player.StartCoroutine(player.PlayerCrash());
		Play.Lines("wait 5");
		player.StartCoroutine(player.PlayerCrash());
		Assert.NotNull(Play.Until("label 20,20 ゲーム失敗", 1));
		Assert.Contains("ゲーム失敗　得点：", Play.Until("label 120,20 ゲーム失敗", 5));
	}

	[Fact]
	public void GunsFireOnePerBeatOnlyWhilePlaying()
	{
		Play.Fresh();
		Play.Lines("wait 0.1");
		GamePlayerController player = Play.Get<GamePlayerController>("GamePlayer");
		ParticleEmitter Gun(int i) => Play.Get<ParticleEmitter>("PlayerGun" + i);
		player.ReadyGame();
		// Beat 1 before StartGame lights nothing. After it, beat 5 fires gun 1 alone for less than
		// 0.2 s, and after StopGame beat 6 leaves gun 2 dark.
		player.GameHeltz(0, 1);
		Assert.False(Gun(1).emit);
		player.StartGame(null);
		player.GameHeltz(0, 5);
		Assert.True(Gun(1).emit);
		Assert.False(Gun(0).emit || Gun(2).emit || Gun(3).emit);
		Play.Lines("wait 0.2");
		Assert.False(Gun(1).emit);
		player.StartCoroutine(player.StopGame());
		player.GameHeltz(0, 6);
		Assert.False(Gun(2).emit);
	}

	[Fact]
	public void FireTogglesTheGunsAndVoidHoldsTheAim()
	{
		Play.Fresh();
		Play.Lines("wait 2", "click StartButton", "wait 5");
		Transform turret = GameObject.Find("PlayerTurret").transform;
		// While Void is held with the axis pushed, the turret's x stays at 90; releasing Void lets
		// the axis turn it below 89.
		Play.Lines("button Void", "axis Horizontal 1", "wait 1");
		Assert.Equal(90, turret.eulerAngles.x, 2);
		Play.Lines("buttonup Void", "wait 1");
		Assert.True(turret.eulerAngles.x < 89);
		Play.Lines("axis Horizontal 0", "button Fire", "wait 0.05", "buttonup Fire", "wait 1");
		Assert.All(Play.All<ParticleEmitter>(), gun => Assert.False(gun.emit));
	}
}
