/*
 * Controls the player's turret, aim camera and four guns across the game's phases. ReadyGame turns
 * the camera on (phase 1), and StartGame allows aiming (phase 2). StopGame eases the turret back
 * to centre (phase 3) and then goes idle. PlayerCrash tells the host the game failed and resets
 * the turret. On each beat, GameHeltz fires one gun in turn through GunSequence, which aims it at
 * whatever lies under the screen centre. itsRotateH and itsRotateV are aim offsets in [-1, 1],
 * scaled by itsRotateRange into a point below the turret.
 */
using System.Collections;
using UnityEngine;

public class GamePlayerController : MonoBehaviour
{
	private GameWorldController	itsHost;
	private Transform			itsTurret;
	private Transform			itsCameraTransform;
	private Camera				itsCamera;
	private Transform[]			itsGunTransform = new Transform[4];
	private ParticleEmitter[]	itsGun = new ParticleEmitter[4];
	private int					itsPhase;
	private float				itsRotateRange;
	private float				itsRotateCount;
	private float				itsRotateSpeed;
	private float				itsRotateH;
	private float				itsRotateV;
	private bool				itsFireTrigger;
	private float				itsTargetDistance;


	public void Awake()
	{
		itsPhase = 0;
		itsRotateRange = 0;
		itsRotateCount = 0;
		// Starting aim speed in offset units per second; it goes back to this value whenever the
		// stick is released.
		itsRotateSpeed = 0.25f;
		itsRotateH = 0;
		itsRotateV = 0;
		itsFireTrigger = false;
		itsTargetDistance = 0;
	}

	public IEnumerator Start()
	{
		itsTurret = transform.Find("PlayerTurret");
		itsCameraTransform = itsTurret.Find("PlayerCamera");
		itsCamera = itsCameraTransform.GetComponent<Camera>();
		itsGunTransform[0] = itsTurret.Find("PlayerGun0");
		itsGunTransform[1] = itsTurret.Find("PlayerGun1");
		itsGunTransform[2] = itsTurret.Find("PlayerGun2");
		itsGunTransform[3] = itsTurret.Find("PlayerGun3");
		itsGun[0] = itsGunTransform[0].GetComponent<ParticleEmitter>();
		itsGun[1] = itsGunTransform[1].GetComponent<ParticleEmitter>();
		itsGun[2] = itsGunTransform[2].GetComponent<ParticleEmitter>();
		itsGun[3] = itsGunTransform[3].GetComponent<ParticleEmitter>();

		yield return null;

		itsCamera.enabled = false;
	}

	public void Update()
	{
		bool theUpdateTiming = false;

		if(itsPhase == 2){
			theUpdateTiming = false;
			// While Void is held, input is ignored and the turret keeps its aim, so aim speed
			// resets as if the stick were released.
			if(!Input.GetButton("Void")){
				// Fire toggles automatic firing rather than firing once.
				if(Input.GetButtonDown("Fire")) itsFireTrigger = !itsFireTrigger;

				if(Input.GetAxis("Horizontal") != 0){
					if(0 < Input.GetAxis("Horizontal")){
						// Horizontal moves 1% faster than vertical, and phase 3 uses the same
						// factor.
						itsRotateH = Mathf.Min(itsRotateH + itsRotateSpeed * 1.01f * Time.deltaTime, 1);
					} else {
						itsRotateH = Mathf.Max(itsRotateH - itsRotateSpeed * 1.01f * Time.deltaTime, -1);
					}
					theUpdateTiming = true;
				}
				if(Input.GetAxis("Vertical") != 0){
					if(0 < Input.GetAxis("Vertical")){
						itsRotateV = Mathf.Min(itsRotateV + itsRotateSpeed * Time.deltaTime, 1);
					} else {
						itsRotateV = Mathf.Max(itsRotateV - itsRotateSpeed * Time.deltaTime, -1);
					}
					theUpdateTiming = true;
				}
			}
			if(theUpdateTiming){
				itsRotateCount += Time.deltaTime;
				// After the stick has been held for 0.3 s, aim speed rises by 1.5 per second until
				// it reaches 1. Starting from 0.25, it takes about half a second to get there.
				if(itsRotateSpeed < 1 && 0.3f < itsRotateCount) itsRotateSpeed += 1.5f * Time.deltaTime;
			} else {
				itsRotateCount = 0;
				itsRotateSpeed = 0.25f;
			}
			// With a range of 5, the turret aims at a point whose x and z lie within ±5, 10.5
			// units below its origin. Forward is used as the up direction because the turret looks
			// straight down.
			itsTurret.LookAt(new Vector3(itsRotateH * itsRotateRange, -10.5f, itsRotateV * itsRotateRange), Vector3.forward);
			Vector3 theCameraPosition = itsCameraTransform.localPosition;
			// Shakes the camera slightly, by up to 0.01 units at 30 radians per second, as a
			// vibration effect.
			theCameraPosition.z = Mathf.Sin(Time.time * 30) * 0.01f;
			itsCameraTransform.localPosition = theCameraPosition;
		} else if(itsPhase == 3){
			// Shrinking the range at 2.5 per second brings the turret from 5 back to centre in 2
			// s, well within StopGame's 5 s wait.
			itsRotateRange = Mathf.Max(itsRotateRange - 2.5f * Time.deltaTime, 0);
			itsTurret.LookAt(new Vector3(itsRotateH * itsRotateRange * 1.01f, -10.5f, itsRotateV * itsRotateRange), Vector3.forward);
		}
	}

	public void ReadyGame()
	{
		itsCamera.enabled = true;
		itsFireTrigger = false;
		itsPhase = 1;
	}

	public void StartGame(GameWorldController theHost)
	{
		itsHost = theHost;
		itsRotateRange = 5;
		itsRotateH = 0;
		itsRotateV = 0;
		// Firing starts on, and only phase 2 keeps it on.
		itsFireTrigger = true;
		itsPhase = 2;
	}

	public IEnumerator StopGame()
	{
		itsPhase = 3;
		yield return new WaitForSeconds(5);
		itsCamera.enabled = false;
		itsPhase = 0;
	}

	public IEnumerator PlayerCrash()
	{
		// Crashes count only while playing. Phase 9 stops Update from moving the turret during the
		// one-second pause.
		if(itsPhase == 2){
			itsHost.GameFailed();
			itsPhase = 9;
			yield return new WaitForSeconds(1);
			itsCamera.enabled = false;
			itsTurret.localEulerAngles = Vector3.zero;
			itsPhase = 0;
		}
	}

	public void GameHeltz(int theLoopCount, int theBeatCount)
	{
		int theGunIndex;

		if(itsFireTrigger){
			if(itsPhase == 2){
				// Guns fire in turn by beat. For example, beat 6 gives 6 mod 4 = 2.
				theGunIndex = (int)Mathf.Repeat(theBeatCount, 4);
				StartCoroutine(GunSequence(theGunIndex));
			} else {
				// If a beat arrives outside phase 2, the trigger is cleared, so firing stays off
				// until the player toggles it or a game starts.
				itsFireTrigger = false;
			}
		}
	}

	private IEnumerator GunSequence(int theGunIndex)
	{
		RaycastHit	theHitinfo;
		float		theTargetAngle;
		Vector3		theGunAngles;


		// Casts up to 40 units from the centre of the player camera's view.
		if(Physics.Raycast(itsCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out theHitinfo, 40)){

			itsTargetDistance = theHitinfo.distance;
			// Works out the angle each gun turns to meet the centre ray at the hit distance. At 10
			// units this is atan(0.049), about 2.8 degrees.
			theTargetAngle = Mathf.Atan(0.49f / itsTargetDistance) * Mathf.Rad2Deg;
			// Guns 0 and 2 turn in opposite directions about y, and guns 1 and 3 about x.
			switch(theGunIndex){
			case 0: theGunAngles = itsGunTransform[0].localEulerAngles;
					theGunAngles.y = -theTargetAngle;
					itsGunTransform[0].localEulerAngles = theGunAngles;
					break;
			case 1:	theGunAngles = itsGunTransform[1].localEulerAngles;
					theGunAngles.x = -theTargetAngle;
					itsGunTransform[1].localEulerAngles = theGunAngles;
					break;
			case 2:	theGunAngles = itsGunTransform[2].localEulerAngles;
					theGunAngles.y = theTargetAngle;
					itsGunTransform[2].localEulerAngles = theGunAngles;
					break;
			case 3:	theGunAngles = itsGunTransform[3].localEulerAngles;
					theGunAngles.x = theTargetAngle;
					itsGunTransform[3].localEulerAngles = theGunAngles;
					break;
			default:break;
			}
		} else {
			itsTargetDistance = 0;
			// If nothing is hit, the gun is pointed straight again.
			itsGunTransform[theGunIndex].localRotation = Quaternion.identity;
		}
		// Each shot emits particles for 0.15 s.
		itsGun[theGunIndex].emit = true;
		yield return new WaitForSeconds(0.15f);
		itsGun[theGunIndex].emit = false;
	}
}
