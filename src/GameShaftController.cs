/*
 * Scrolls the shaft the player falls through and moves the game through its depth stages.
 * ReadyGame (phase 1) and StartGame (phase 2) must be called in that order. StartGame starts the
 * enemy sequence and a clock, and Update turns elapsed time into the shaft position and moves the
 * wall and anchor. When the position passes the boss depth and then boss depth + 4, Update calls
 * the host's GameTiming. Phase 4, reached that way or by AbortGame, resets everything to phase 0.
 * Start keeps the player display supplied with the position during phases 2 and 3.
 */
using System.Collections;
using UnityEngine;

public class GameShaftController : MonoBehaviour
{
		private GameWorldController		itsHost;
		private PlayerDisplayManager	itsPlayerDisplay;
		private Transform				itsWallTransform;
		private Transform				itsAnchorTransform;
		private EnemyMother				itsEnemyMother;
		private float					itsBossDepth;
		private float					itsShaftPosition;
		private float					itsShaftSpeed;
		private int						itsPhase;
		private float					itsStartTime;

	public void Awake()
	{
		itsPhase = 0;
	}

	public IEnumerator Start()
	{
		itsPlayerDisplay = (PlayerDisplayManager)GameObject.Find("PlayerDisplay").GetComponent(typeof(PlayerDisplayManager));
		itsWallTransform = transform.Find("ShaftWall");
		itsAnchorTransform = transform.Find("ShaftAnchor");
		itsEnemyMother = (EnemyMother)GetComponent(typeof(EnemyMother));
		itsBossDepth = itsEnemyMother.GetBossDepth();

		while(true){
			if(1 < itsPhase && itsPhase < 4) itsPlayerDisplay.GameInfo(itsShaftPosition);
			yield return null;
			// When idle, the loop waits an extra 0.1 s, so the check runs less often.
			if(itsPhase < 1)	yield return new WaitForSeconds(0.1f);
		}
	}

	public void Update()
	{
		if(1 < itsPhase){
			// Position comes from elapsed time rather than summed frame steps. At a speed of 1.75,
			// after 4 s the position is 7.
			itsShaftPosition = itsShaftSpeed * (Time.time - itsStartTime);

			Vector3 theWallPosition = itsWallTransform.localPosition;
			// The wall only moves through 0 to 2, so it loops. At a position of 7 it sits at 1.
			theWallPosition.y = Mathf.Repeat(itsShaftPosition, 2);
			itsWallTransform.localPosition = theWallPosition;
			Vector3 theAnchorPosition = itsAnchorTransform.position;
			// The anchor follows the full position.
			theAnchorPosition.y = itsShaftPosition;
			itsAnchorTransform.position = theAnchorPosition;
			
			switch(itsPhase){
			case 2:	if(itsShaftPosition > itsBossDepth){
						itsPhase = 3;
						itsHost.GameTiming(1, itsShaftPosition);
					}
					break;
			case 3:	if(itsShaftPosition > itsBossDepth + 4){
						itsPhase = 4;
						itsHost.GameTiming(2, itsShaftPosition);
					}
					break;
			// Phase 4 runs for one frame: it resets positions, goes idle and tells the enemies the
			// shaft has stopped. ReadyGame then accepts a new round.
			case 4:	itsShaftPosition = 0;
					itsWallTransform.localPosition = Vector3.zero;
					itsAnchorTransform.localPosition = Vector3.zero;
					itsPhase = 0;
					EnemyAction.ShaftStopped();
					break;
			default:break;
			}
		}
	}

	public void ReadyGame()
	{
		// Each step checks the current phase, so calls made out of order are ignored.
		if(itsPhase == 0){
			itsShaftPosition = 0;
			itsShaftSpeed = 0;
			itsPhase = 1;
		}
	}

	public void StartGame(GameWorldController theHost)
	{
		if(itsPhase == 1){
			itsHost = theHost;
			itsStartTime = Time.time;
			itsShaftSpeed = 1.75f;
			EnemyAction.ShaftStarted();
			StartCoroutine(itsEnemyMother.StartSequence());
			itsPhase = 2;
		}
	}

	public void AbortGame()
	{
		if(itsPhase == 2){
			itsEnemyMother.StopSequence();
			StartCoroutine(itsPlayerDisplay.FailInfo());
			// Going to phase 4 makes the next Update do the same reset as a normal finish.
			itsPhase = 4;
		}
	}

	public void GameHeltz(int theLoopCount, int theBeatCount)
	{
		// Steps the enemy sequence on every beat, whatever the phase, using the current position.
		itsEnemyMother.StepSequence(itsShaftPosition);
	}

}
