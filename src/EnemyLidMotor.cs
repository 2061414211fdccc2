/*
 * Turns the lid body about its up axis and runs the lid's defeat. Start waits until the body is
 * destroyed, wounds all four holders, waits until each holder is gone, and then destroys the whole
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyLidMotor : MonoBehaviour
{
	private Transform itsTransform;
	private Transform itsBodyTransform;
	private Transform[] itsHolderTransform;

	public virtual void Awake()
	{
		itsTransform = GetComponent<Transform>();
	}

	public virtual IEnumerator Start()
	{
		itsBodyTransform = itsTransform.Find("EnemyLidBody");
		itsHolderTransform = new Transform[4];
		itsHolderTransform[0] = itsTransform.Find("EnemyLidHolder1");
		itsHolderTransform[1] = itsTransform.Find("EnemyLidHolder2");
		itsHolderTransform[2] = itsTransform.Find("EnemyLidHolder3");
		itsHolderTransform[3] = itsTransform.Find("EnemyLidHolder4");
		while (itsBodyTransform)
		{
			yield return null;
		}
		((EnemyAction)itsHolderTransform[0].GetComponent(typeof(EnemyAction))).VitalWound();
		((EnemyAction)itsHolderTransform[1].GetComponent(typeof(EnemyAction))).VitalWound();
		((EnemyAction)itsHolderTransform[2].GetComponent(typeof(EnemyAction))).VitalWound();
		((EnemyAction)itsHolderTransform[3].GetComponent(typeof(EnemyAction))).VitalWound();
		// The holders are awaited one after another, so the object is destroyed only once all four
		// are gone, whatever order they vanish in.
		while (itsHolderTransform[0])
		{
			yield return null;
		}
		while (itsHolderTransform[1])
		{
			yield return null;
		}
		while (itsHolderTransform[2])
		{
			yield return null;
		}
		while (itsHolderTransform[3])
		{
			yield return null;
		}
		Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
		if (itsBodyTransform)
		{
			// Turns the body about its negative up axis at 19.6875 degrees per second; once the
			// body is destroyed, the check above stops the turning.
			itsBodyTransform.Rotate(-Vector3.up * 19.6875f * Time.deltaTime);
		}
	}
}
