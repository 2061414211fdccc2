/*
 * Drives a camera through a one-off epilogue descent, then hands timing cues back to the host.
 * StartEpilogue starts EpilogueSequence, which sets a downward speed and steps itsMoveMode to 1.
 * Update then moves the camera through a state machine: fall, fall while tilting, then a slow
 * rise. When Update reaches mode 4, the coroutine fires the host's cues and the goal anthem, then
 * restores the pose saved in Awake. Meanwhile Start reports the depth travelled to the player
 * display every 0.1 s while a descent is active.
 */
using System.Collections;
using UnityEngine;

public class EpilogueCameraMotor : MonoBehaviour
{
	private GameWorldController		itsHost;
	private PlayerDisplayManager	itsPlayerDisplay;
	private Transform				itsTransform;
	private Vector3					itsSpeed;
	private Vector3					itsStartPoint;
	private Vector3					itsStartRotation;
	private int						itsStartFrame;
	private int						itsMoveMode;
	private float					itsStartDepth;

	public void Awake()
	{
		// Saves the resting pose so EpilogueSequence can put the camera back and the epilogue can
		// run again.
		itsSpeed = Vector3.zero;
		itsTransform = transform;
		itsStartPoint = itsTransform.position;
		itsStartRotation = itsTransform.eulerAngles;
		itsMoveMode = 0;
	}

	public IEnumerator Start()
	{
		itsPlayerDisplay = GameObject.Find("PlayerDisplay").GetComponent<PlayerDisplayManager>();
		// Waiting one frame lets other objects finish their own Start before this camera is
		// switched off.
		yield return null;

		GetComponent<Camera>().enabled = false;
		while(true){
			// Reports depth travelled as start depth minus current height, so it rises as the
			// camera falls.
			if(0 < itsMoveMode)	itsPlayerDisplay.EpilogueInfo(itsStartDepth - itsTransform.position.y);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void Update()
	{
		switch(itsMoveMode){
		// Skips the frame on which EpilogueSequence set the mode, because that frame already got a
		// half-step of movement.
		case 1:	if(itsStartFrame < Time.frameCount){
					itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);
					if(itsTransform.position.y < -4.1f) itsMoveMode = 2;
				}
				break;
		case 2: {	itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);
					// Pitch goes from 90 degrees at y = -4.1 down to 0 at y = -10.1. For example,
					// at y = -5.1 it is 90 - 15 = 75.
					float thePitch = Mathf.Clamp(90 + (itsTransform.position.y + 4.1f) * 15, 0, 90);
					itsTransform.eulerAngles = new Vector3(thePitch, itsTransform.eulerAngles.y, itsTransform.eulerAngles.z);
					if(itsTransform.position.y < -10.1f) itsMoveMode = 3;
				}
				break;
		// Rises at a speed of (-y - 9.9) per second. At y = -10.1 that is 0.2, and it shrinks as
		// the camera nears -9.9, so it eases up until it passes -10.
		case 3:	itsTransform.Translate(Vector3.up * (-itsTransform.position.y - 9.9f) * Time.deltaTime, Space.World);
				if(-10 < itsTransform.position.y) itsMoveMode = 4;
				break;
		default:break;
		}
	}

	public void StartEpilogue(GameWorldController theHost, float theDepth)
	{
		itsHost = theHost;
		itsStartDepth = theDepth;
		StartCoroutine(EpilogueSequence());
	}

	private IEnumerator EpilogueSequence()
	{
		GetComponent<Camera>().enabled = true;

		// Falls 1.75 units per second, the same rate GameShaftController gives the shaft.
		itsSpeed = Vector3.up * -1.75f;
		itsTransform.Translate(itsSpeed * 0.5f * Time.deltaTime, Space.World);
		itsMoveMode = 1;
		itsStartFrame = Time.frameCount;

		while(itsMoveMode < 4) yield return new WaitForSeconds(0.1f);

		itsHost.EpilogueTiming(1);
		yield return new WaitForSeconds(0.3f);
		// Runs the anthem coroutine on this object, using the goal found as the ShaftGoal sibling
		// under the camera's parent.
		StartCoroutine(((GoalPointAction)itsTransform.parent.Find("ShaftGoal").GetComponent(typeof(GoalPointAction))).GoalAnthem());
		yield return new WaitForSeconds(1.2f);
		itsPlayerDisplay.StopInfo();
		itsHost.EpilogueTiming(2);
		yield return new WaitForSeconds(0.5f);
	
		GetComponent<Camera>().enabled = false;

		// Restoring the pose and setting the mode back to 0 stops the depth reports and leaves the
		// camera ready for another epilogue.
		itsTransform.position = itsStartPoint;
		itsTransform.eulerAngles = itsStartRotation;
		itsSpeed = Vector3.zero;
		itsMoveMode = 0;
	}
}
