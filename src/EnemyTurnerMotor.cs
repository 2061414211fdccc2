/*
 * Spins about the local forward axis at 157.5 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTurnerMotor : MonoBehaviour {

	private Transform itsTransform;

	public virtual void Awake() {
		itsTransform = transform;
	}

	public virtual void Update() {
		itsTransform.Rotate( Vector3.forward * 157.5f * Time.deltaTime );
	}
}
