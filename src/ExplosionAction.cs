/*
 * Removes an explosion object once it is at least 0.5 s old and all its child objects have gone.
 */
using System.Collections;
using UnityEngine;

public class ExplosionAction : MonoBehaviour
{
	public IEnumerator Start()
	{
		Transform theTransform;

		theTransform = transform;
		yield return new WaitForSeconds(0.5f);
		while(0 < theTransform.childCount) yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
}
