/*
 * Any trigger entry starts PlayerCrash on the GamePlayerController at this object's hierarchy
 * root.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerCrashDetector : MonoBehaviour
{
	public virtual void OnTriggerEnter()
	{
		StartCoroutine(((GamePlayerController)transform.root.GetComponent(typeof(GamePlayerController))).PlayerCrash());
	}
}
