/*
 * Spins the object about its local z axis at -315 degrees per second, scaled by frame time.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDrillMotor : MonoBehaviour
{
	private Transform itsTransform;

	public virtual void Awake()
	{
		itsTransform = GetComponent<Transform>();
	}

	public virtual void Update()
	{
		itsTransform.Rotate(Vector3.forward * -315f * Time.deltaTime);
	}
}
