/*
 * Spins the disc body and runs the disc's defeat. Start turns the body 90 degrees about z and
 * waits until the body is destroyed. It then wounds both feet, waits until both are gone, and
 * destroys the whole object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyDiscMotor : MonoBehaviour
{
	private Transform itsTransform;
	private Transform itsBodyTransform;
	private Transform[] itsFeetTransform;

	public virtual void Awake()
	{
		itsTransform = GetComponent<Transform>();
	}

	public virtual IEnumerator Start()
	{
		itsBodyTransform = itsTransform.Find("EnemyDiscBody");
		itsFeetTransform = new Transform[2];
		itsFeetTransform[0] = itsTransform.Find("EnemyDiscFoot1");
		itsFeetTransform[1] = itsTransform.Find("EnemyDiscFoot2");
		itsBodyTransform.localEulerAngles = Vector3.forward * 90f;
		while (itsBodyTransform)
		{
			yield return null;
		}
		((EnemyAction)itsFeetTransform[0].GetComponent(typeof(EnemyAction))).VitalWound();
		((EnemyAction)itsFeetTransform[1].GetComponent(typeof(EnemyAction))).VitalWound();
		while (itsFeetTransform[0])
		{
			yield return null;
		}
		while (itsFeetTransform[1])
		{
			yield return null;
		}
		Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
		if (itsBodyTransform)
		{
			// The negated axis and the negated rate cancel, so the body turns +157.5 degrees per
			// second about forward.
			itsBodyTransform.Rotate(-Vector3.forward * -157.5f * Time.deltaTime);
		}
	}
}
