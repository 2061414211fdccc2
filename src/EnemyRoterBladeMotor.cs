/*
 * Once its rotor head is gone, makes a blade fly backwards while spinning, then wounds the blade
 * shortly after.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyRoterBladeMotor : MonoBehaviour {

	private Transform itsTransform;
	private Vector3 itsSpeed;
	private bool isHeadDestroyed;

	public virtual void Awake() {
		itsTransform = transform;
		itsSpeed = Vector3.zero;
		isHeadDestroyed = false;
	}

	public virtual void Update() {
		if( isHeadDestroyed ) {
			// Moves only after EnemyRoterMotor detaches it; until then it turns with the rotor.
			if( !itsTransform.parent ) {
				itsTransform.Translate( itsSpeed * Time.deltaTime, Space.Self );
				itsTransform.Rotate( - Vector3.up * 157.5f * Time.deltaTime );
			}
		}
	}

	public virtual void HeadDestroyed() {
		isHeadDestroyed = true;
		// The velocity is fixed from the current facing: 2.75 units per second backwards.
		itsSpeed = itsTransform.forward * - 2.75f;
		StartCoroutine( SelfDestroySequence() );
	}

	private IEnumerator SelfDestroySequence() {
		yield return new WaitForSeconds( 0.2f );

		EnemyAction theEnemyAction;
		theEnemyAction = (EnemyAction)GetComponent( typeof(EnemyAction) );
		theEnemyAction.VitalWound();
	}
}
