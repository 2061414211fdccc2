/*
 * Swings a wiper head back and forth on an arc. When the base is destroyed, it wounds the head,
 * waits for the head to vanish, and then destroys the whole wiper.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyWiperMotor : MonoBehaviour {

	private Transform itsTransform;
	private Transform itsBaseTransform;
	private Transform itsHeadTransform;
	private float itsHeadDistance;
	private float itsStartTime;

	private float itsPhaseOffset;

	public virtual void Awake() {
		itsTransform = transform;
	}

	public virtual IEnumerator Start()
	{
		itsBaseTransform = itsTransform.Find( "EnemyWiperBase" );
		itsHeadTransform = itsTransform.Find( "EnemyWiperHead" );
		// The head's starting distance from the pivot becomes the arc radius.
		itsHeadDistance = itsHeadTransform.localPosition.magnitude;
		itsStartTime = Time.time;

		// Starts the swing at one extreme: an offset of 0.25 gives 75 degrees and 0.75 gives 15.
		itsPhaseOffset = Random.value >= 0.5f ? 0.75f : 0.25f;

		while( itsBaseTransform ) {
			yield return null;
		}

		EnemyAction theEnemyAction;
		theEnemyAction = (EnemyAction)itsHeadTransform.GetComponent( typeof(EnemyAction) );
		theEnemyAction.VitalWound();

		while( itsHeadTransform ) {
			yield return null;
		}

		Destroy( gameObject );

	}

	public virtual void Update() {
		if( itsHeadTransform ) {
			float theTimeRate;
			float theAngle;
			float theRadianAngle;
			// One cycle lasts 16/7, about 2.3 seconds, and the angle sweeps between 15 and 75
			// degrees. The head sits on the XZ circle at that angle and is yawed to match.
			theTimeRate = Mathf.Repeat( ( Time.time - itsStartTime ) * 7 / 16 + itsPhaseOffset, 1 );
			theAngle = 45 + Mathf.Sin( theTimeRate * 360 * Mathf.Deg2Rad ) * 30;
			theRadianAngle = theAngle * Mathf.Deg2Rad;
			itsHeadTransform.localPosition = new Vector3( Mathf.Sin( theRadianAngle ), 0, Mathf.Cos( theRadianAngle ) ) * itsHeadDistance;
			var theAngles = itsHeadTransform.localEulerAngles;
			theAngles.y = theAngle;
			itsHeadTransform.localEulerAngles = theAngles;
		}
	}
}
