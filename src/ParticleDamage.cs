/*
 * On each particle collision, sends HitDamage with itsDamage. Targets without a receiver ignore
 * it.
 */
using UnityEngine;
using System;

[Serializable]
public class ParticleDamage : MonoBehaviour
{
	public float itsDamage;

	public virtual void OnParticleCollision(GameObject theTarget)
	{
		theTarget.SendMessage("HitDamage", itsDamage, SendMessageOptions.DontRequireReceiver);
	}
}
