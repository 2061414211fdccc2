/*
 * Half the time, mirrors the EnemyUpipeVital child to the other side of the pipe.
 */
using UnityEngine;

[System.Serializable]
public class EnemyUpoleMotor : MonoBehaviour {

	public virtual void Start() {
		Transform theTransform;
		theTransform = transform.Find("EnemyUpipeVital");

		// The mirror negates x and reflects the z angle, so position and tilt flip together.
		if (Random.value >= 0.5f) return;

		var thePosition = theTransform.localPosition;
		thePosition.x = - thePosition.x;
		theTransform.localPosition = thePosition;

		var theAngles = theTransform.localEulerAngles;
		theAngles.z = 360 - theAngles.z;
		theTransform.localEulerAngles = theAngles;
	}
}
