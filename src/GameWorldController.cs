/*
 * Runs one play session as a numbered phase machine. Start resolves the shared scene objects by
 * name, applies the saved game level, launches the prologue and sets phase 1. After that, the
 * callbacks PrologueTiming, GameTiming, EpilogueTiming and GameFailed each move the phase forward
 * only from one expected value, so repeated or out-of-order calls do nothing. Once the BGM player
 * exists, Update passes each beat change to the player and shaft controllers. Start destroys this
 * object once the phase reaches 7 or higher, which includes the failure phase 9.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GameWorldController : MonoBehaviour
{
	public GameObject itsBgmPlayer;

	/// <summary>
	/// These statics are looked up in Start only while they are still unset, so a reference already
	/// assigned is kept and reused.
	/// </summary>
	[NonSerialized]
	public static GameObject itsGamePlayer;

	[NonSerialized]
	public static GameObject itsGameShaft;

	[NonSerialized]
	public static GameObject itsPrologueCamera;

	[NonSerialized]
	public static GameObject itsEpilogueCamera;

	[NonSerialized]
	public static GameObject itsPlayerDisplay;

	private GameObject itsBgmPlayerInstance;

	private BgmPlayer itsBgmPlayerScript;

	private GamePlayerController itsGamePlayerController;

	private GameShaftController itsGameShaftController;

	private PrologueCameraMotor itsPrologueCameraMotor;

	private EpilogueCameraMotor itsEpilogueCameraMotor;

	private PlayerDisplayManager itsPlayerDisplayManager;

	/// <summary>
	/// Phase values: 0 before Start, 1 prologue, 2 BGM created, 3 playing, 4 stopping, 5 epilogue,
	/// 6 and 7 epilogue cues, 9 failed.
	/// </summary>
	private int itsPhase;

	private int itsLoopCount;

	/// <summary>
	/// Last beat forwarded, so Update can tell when the BGM player's count changes.
	/// </summary>
	private int itsBeatCount;

	public virtual void Awake()
	{
		itsPhase = 0;
		itsLoopCount = 0;
		itsBeatCount = 0;
	}

	public virtual IEnumerator Start()
	{
		int theGameLevel;
		// The Unity object test is false for both null and destroyed objects.
		if (!itsGamePlayer)
		{
			itsGamePlayer = GameObject.Find("GamePlayer");
		}
		if (!itsGameShaft)
		{
			itsGameShaft = GameObject.Find("GameShaft");
		}
		if (!itsPrologueCamera)
		{
			itsPrologueCamera = GameObject.Find("PrologueCamera");
		}
		if (!itsEpilogueCamera)
		{
			itsEpilogueCamera = GameObject.Find("EpilogueCamera");
		}
		if (!itsPlayerDisplay)
		{
			itsPlayerDisplay = GameObject.Find("PlayerDisplay");
		}
		itsGamePlayerController = (GamePlayerController)itsGamePlayer.GetComponent(typeof(GamePlayerController));
		itsGameShaftController = (GameShaftController)itsGameShaft.GetComponent(typeof(GameShaftController));
		itsPrologueCameraMotor = (PrologueCameraMotor)itsPrologueCamera.GetComponent(typeof(PrologueCameraMotor));
		itsEpilogueCameraMotor = (EpilogueCameraMotor)itsEpilogueCamera.GetComponent(typeof(EpilogueCameraMotor));
		itsPlayerDisplayManager = (PlayerDisplayManager)itsPlayerDisplay.GetComponent(typeof(PlayerDisplayManager));
		// Defaults to level 2 when no level is saved, and the same value goes to both EnemyVital
		// and the display.
		theGameLevel = PlayerPrefs.GetInt("UserPrefs_GameLevel", 2);
		EnemyVital.SetGameLevel(theGameLevel);
		itsPlayerDisplayManager.SetGameLevel(theGameLevel);
		StartCoroutine(itsPrologueCameraMotor.StartPrologue(this));
		itsPhase = 1;
		// Waits at least 5 seconds, then polls once a second until phase 6, then every frame until
		// phase 7. GameFailed's phase 9 passes both loops, so a failed game also ends here.
		yield return new WaitForSeconds(5f);
		while (itsPhase < 6)
		{
			yield return new WaitForSeconds(1f);
		}
		while (itsPhase < 7)
		{
			yield return null;
		}
		Destroy(gameObject);
	}

	public virtual void Update()
	{
		int theBeatCount;
		// Stays idle until PrologueTiming(1) has created the BGM player.
		if (!itsBgmPlayerInstance)
		{
			return;
		}
		theBeatCount = itsBgmPlayerScript.GetBeatCount();
		// Forwarding only on a change makes each beat call GameHeltz once, however many frames the
		// beat lasts.
		if (theBeatCount != itsBeatCount)
		{
			itsBeatCount = theBeatCount;
			itsLoopCount = itsBgmPlayerScript.GetLoopCount();
			itsGamePlayerController.GameHeltz(itsLoopCount, itsBeatCount);
			itsGameShaftController.GameHeltz(itsLoopCount, itsBeatCount);
		}
	}

	public virtual void PrologueTiming(int theTag)
	{
		// Tag 1 is the first cue and any other tag is the second. Each cue acts only in its
		// matching phase.
		if (theTag == 1)
		{
			if (itsPhase == 1)
			{
				itsBgmPlayerInstance = Instantiate(itsBgmPlayer);
				itsBgmPlayerScript = (BgmPlayer)itsBgmPlayerInstance.GetComponent(typeof(BgmPlayer));
				itsGamePlayerController.ReadyGame();
				itsGameShaftController.ReadyGame();
				itsPhase = 2;
			}
		}
		else if (itsPhase == 2)
		{
			itsGamePlayerController.StartGame(this);
			itsGameShaftController.StartGame(this);
			itsPhase = 3;
		}
	}

	public virtual void GameTiming(int theTag, float theDepth)
	{
		if (theTag == 1)
		{
			if (itsPhase == 3)
			{
				StartCoroutine(itsGamePlayerController.StopGame());
				// StopBgm gets 16 at a normal stop here and 0 on failure.
				itsBgmPlayerScript.StopBgm(16f);
				itsPhase = 4;
			}
		}
		else if (itsPhase == 4)
		{
			// The depth reported with the second game cue is passed on to the epilogue.
			itsEpilogueCameraMotor.StartEpilogue(this, theDepth);
			itsPhase = 5;
		}
	}

	public virtual void EpilogueTiming(int theTag)
	{
		if (theTag == 1)
		{
			if (itsPhase == 5)
			{
				itsPhase = 6;
			}
		}
		else if (itsPhase == 6)
		{
			itsPhase = 7;
		}
	}

	public virtual void GameFailed()
	{
		// Failure counts only while playing (phase 3). Calls in any other phase are ignored.
		if (itsPhase == 3)
		{
			itsGameShaftController.AbortGame();
			itsBgmPlayerScript.StopBgm(0f);
			itsPhase = 9;
		}
	}
}
