/*
 * Spins a rotor. When its head is destroyed, it releases the surviving blades to fly off and then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyRoterMotor : MonoBehaviour {

	private Transform itsTransform;

	public virtual void Awake() {
		itsTransform = transform;
	}

	public virtual IEnumerator Start() {
		GameObject theHead;
		GameObject[] theBlades;

		theHead = itsTransform.Find( "EnemyRoterHead" ).gameObject;
		theBlades = new GameObject[4];
		theBlades[ 0 ] = itsTransform.Find( "EnemyRoterBlade1" ).gameObject;
		theBlades[ 1 ] = itsTransform.Find( "EnemyRoterBlade2" ).gameObject;
		theBlades[ 2 ] = itsTransform.Find( "EnemyRoterBlade3" ).gameObject;
		theBlades[ 3 ] = itsTransform.Find( "EnemyRoterBlade4" ).gameObject;

		// A destroyed object tests false, so this checks once per frame until the head is gone.
		while( theHead ) {
			yield return null;
		}

		foreach( GameObject theBlade in theBlades ) {
			if( theBlade ) {
				EnemyRoterBladeMotor theMotor;
				theMotor = (EnemyRoterBladeMotor)theBlade.GetComponent( typeof(EnemyRoterBladeMotor) );
				theMotor.HeadDestroyed();
			}
		}
		// Detaching first keeps the blades alive, because destroying a parent also destroys its
		// children.
		itsTransform.DetachChildren();
		Destroy( gameObject );
	}

	public virtual void Update() {
		itsTransform.Rotate( - Vector3.up * 157.5f * Time.deltaTime );
	}
}
