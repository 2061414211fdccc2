/*
 * Animates a boxer whose head punches back and forth along local z while a bellows behind it
 * stretches to match, and runs its defeat. Start may mirror the vital point, then records the
 * head's rest z and the start time. It waits until the head is destroyed, wounds the bellows,
 * waits for the bellows to go, and then wounds the boxer itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBoxerMotor : MonoBehaviour
{
	public float itsHeadStroke;
	private Transform itsHeadTransform;
	private Transform itsBellowsTransform;
	private Transform itsVitalTransform;
	private float itsHeadHome;
	private float itsStartTime;

	public virtual IEnumerator Start()
	{
		itsHeadTransform = transform.Find("EnemyBoxerHead");
		itsBellowsTransform = transform.Find("EnemyBoxerBellows");
		itsVitalTransform = itsHeadTransform.Find("EnemyBoxerVital");
		// Half the time the vital point is mirrored across x, with its z angle reflected so that
		// it faces the matching way.
		if (!(0.5f <= Random.value))
		{
			Vector3 theVitalPosition = itsVitalTransform.localPosition;
			theVitalPosition.x = theVitalPosition.x * -1f;
			itsVitalTransform.localPosition = theVitalPosition;
			Vector3 theVitalAngles = itsVitalTransform.localEulerAngles;
			theVitalAngles.z = 360f - theVitalAngles.z;
			itsVitalTransform.localEulerAngles = theVitalAngles;
		}
		itsHeadHome = itsHeadTransform.localPosition.z;
		itsStartTime = Time.time;
		while (itsHeadTransform)
		{
			yield return null;
		}
		if (itsBellowsTransform)
		{
			((EnemyAction)itsBellowsTransform.GetComponent(typeof(EnemyAction))).VitalWound();
			while (itsBellowsTransform)
			{
				yield return null;
			}
		}
		((EnemyAction)GetComponent(typeof(EnemyAction))).VitalWound();
	}

	public virtual void Update()
	{
		// The cycle climbs from 0 to 4 once every 4/7 seconds and starts at 2 because of the added
		// half.
		float theCycle = Mathf.Repeat((Time.time - itsStartTime) * 7f / 4f + 0.5f, 1f) * 4f;
		// Cycle 0–1 brings the head from a full stroke back to home, 1–3 pulls it back slowly, and
		// 3–4 holds it at full stroke; for example, cycle 2 gives half the stroke.
		float theOffset = ((!(3f <= theCycle)) ? (itsHeadStroke * ((1f <= theCycle) ? ((theCycle - 1f) / 2f) : (1f - theCycle))) : itsHeadStroke);
		float theHeadZ = itsHeadHome - theOffset;
		if (itsHeadTransform)
		{
			Vector3 theHeadPosition = itsHeadTransform.localPosition;
			theHeadPosition.z = theHeadZ;
			itsHeadTransform.localPosition = theHeadPosition;
		}
		if (itsBellowsTransform)
		{
			Vector3 theBellowsPosition = itsBellowsTransform.localPosition;
			theBellowsPosition.z = (theHeadZ - 0.5f) / 2f;
			itsBellowsTransform.localPosition = theBellowsPosition;
			Vector3 theBellowsScale = itsBellowsTransform.localScale;
			// Scale is 1 with the head at home and falls linearly toward 0 as the head nears z
			// 1.9.
			theBellowsScale.z = (theHeadZ - 1.9f) / (itsHeadHome - 1.9f);
			itsBellowsTransform.localScale = theBellowsScale;
		}
	}
}
