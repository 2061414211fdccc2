/*
 * Moves the bridge's vital child back and forth along local z at 7/8 units per second, reversing
 * after it passes 4 going forward or -4 going back.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBridgeMotor : MonoBehaviour
{
	private Transform itsVitalTransform;
	private float itsVitalSpeed;

	public virtual void Start()
	{
		itsVitalTransform = transform.Find("EnemyBridgeVital");
		itsVitalSpeed = 7f / 8f;
	}

	public virtual void Update()
	{
		if (itsVitalTransform)
		{
			if (!(0f < itsVitalSpeed))
			{
				if (!(-4f <= itsVitalTransform.localPosition.z))
				{
					itsVitalSpeed = 7f / 8f;
				}
			}
			else if (!(itsVitalTransform.localPosition.z <= 4f))
			{
				itsVitalSpeed = -7f / 8f;
			}
			itsVitalTransform.Translate(Vector3.forward * itsVitalSpeed * Time.deltaTime);
		}
	}
}
