using UnityEngine;

[System.Serializable]
public class EnemyPoleMotor : MonoBehaviour {

	public EnemyPoleMotor() {
	}

	public virtual void Start() {
		Transform theTransform;
		theTransform = transform.Find("EnemyPoleVital");

		// Half the time the vital keeps its prefab placement.
		if (Random.value >= 0.5f) return;

		// Mirrors the vital across local x and flips its z tilt to match, so it sits on the other
		// side.
		var x = (- theTransform.localPosition.x);
		var theRot = theTransform.localPosition;
		theRot.x = x;
		theTransform.localPosition = theRot;

		var y = 360 - theTransform.localEulerAngles.z;
		var theRo = theTransform.localEulerAngles;
		theRo.z = y;
		theTransform.localEulerAngles = theRo;
	}
}
