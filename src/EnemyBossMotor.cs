/*
 * Drives a boss that loses its feet and then falls. Start counts the children, waits for two of
 * them to go, wounds each foot still present, and waits until four have gone in all. It then sets
 * a downward speed that Update keeps increasing, and wounds the boss itself once that speed passes
 * -6.7.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBossMotor : MonoBehaviour
{
	private Transform itsTransform;
	private float itsSpeedY;
	private int itsChildCount;

	public virtual void Awake()
	{
		itsTransform = GetComponent<Transform>();
		itsSpeedY = 0f;
	}

	public virtual IEnumerator Start()
	{
		GameObject[] theFeet;
		itsChildCount = itsTransform.childCount;
		theFeet = new GameObject[4];
		theFeet[0] = itsTransform.Find("EnemyBossFoot1").gameObject;
		theFeet[1] = itsTransform.Find("EnemyBossFoot2").gameObject;
		theFeet[2] = itsTransform.Find("EnemyBossFoot3").gameObject;
		theFeet[3] = itsTransform.Find("EnemyBossFoot4").gameObject;
		// Child count includes every child, not only feet, so this waits for any two children to
		// go, checking every 0.1 seconds.
		while (itsChildCount - 2 < itsTransform.childCount)
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
		foreach (GameObject theFoot in theFeet)
		{
			// Destroyed feet test false, so only feet that still exist are wounded.
			if (theFoot)
			{
				((EnemyAction)theFoot.GetComponent(typeof(EnemyAction))).VitalWound();
			}
		}
		while (itsChildCount - 4 < itsTransform.childCount)
		{
			yield return null;
		}
		itsSpeedY = -1f;
		// Speed starts at -1 and drops by 10 per second, so this wait lasts about 0.57 seconds: -1
		// - 10 × 0.57 ≈ -6.7.
		while (-6.7f < itsSpeedY)
		{
			yield return null;
		}
		((EnemyAction)GetComponent(typeof(EnemyAction))).VitalWound();
	}

	public virtual void Update()
	{
		// Zero speed leaves the boss still; only a negative speed moves it and speeds it up.
		if (!(0f <= itsSpeedY))
		{
			itsSpeedY -= 10f * Time.deltaTime;
			itsTransform.Translate(Vector3.up * itsSpeedY * Time.deltaTime);
		}
	}
}
