/*
 * Glows the material's red emission from the off level up to the on level when GoalAnthem runs,
 * holds it for 5 seconds, then drops it back to off.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GoalPointAction : MonoBehaviour
{
	public int itsEmissionOn;

	public int itsEmissionOff;

	private Material itsMaterial;

	private float itsEmissionOnF;

	private float itsEmissionOffF;

	private float itsEmissionShift;

	private float itsEmissionlevel;

	public virtual void Awake()
	{
		itsMaterial = GetComponent<Renderer>().material;
		// Inspector values on a 0–255 scale become 0–1 colour channels.
		itsEmissionOnF = itsEmissionOn / 255f;
		itsEmissionOffF = itsEmissionOff / 255f;
		// Times 5 makes the ramp take a fifth of a second: off 0 and on 255 give a rate of 5 per
		// second, reaching 1.0 after 0.2 s. If on is not above off, the first check below ends the
		// ramp at once.
		itsEmissionShift = (itsEmissionOnF - itsEmissionOffF) * 5f;
		itsEmissionlevel = itsEmissionOffF;
		itsMaterial.SetColor("_Emission", new Color(itsEmissionlevel, 0f, 0f));
	}

	public virtual IEnumerator GoalAnthem()
	{
		while (true)
		{
			// Scaling by deltaTime keeps the ramp speed independent of frame rate.
			itsEmissionlevel += itsEmissionShift * Time.deltaTime;
			if (itsEmissionlevel >= itsEmissionOnF)
			{
				itsEmissionlevel = itsEmissionOnF;
				itsMaterial.SetColor("_Emission", new Color(itsEmissionlevel, 0f, 0f));
				break;
			}
			itsMaterial.SetColor("_Emission", new Color(itsEmissionlevel, 0f, 0f));
			yield return null;
		}
		yield return new WaitForSeconds(5f);
		itsEmissionlevel = itsEmissionOffF;
		itsMaterial.SetColor("_Emission", new Color(itsEmissionlevel, 0f, 0f));
	}
}
