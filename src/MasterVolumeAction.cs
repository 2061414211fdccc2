/*
 * Keeps the master volume: Start loads it (default 0.8) and pushes it to the knob and
 * AudioListener. Turning the knob changes the volume live, and stopping the knob also saves it.
 */
using UnityEngine;
using System;

[Serializable]
public class MasterVolumeAction : MonoBehaviour
{
	private float itsVolumeLevel;

	public virtual void Start()
	{
		itsVolumeLevel = PlayerPrefs.GetFloat("UserPrefs_AudoiVolumeMaster", 0.8f);
		((ConsoleKnobAction)GetComponent(typeof(ConsoleKnobAction))).SetValue(itsVolumeLevel);
		AudioListener.volume = itsVolumeLevel;
	}

	public virtual void KnobTurnd(float theValue)
	{
		itsVolumeLevel = Mathf.Clamp(theValue, 0f, 1f);
		AudioListener.volume = itsVolumeLevel;
	}

	public virtual void KnobStopped(float theValue)
	{
		itsVolumeLevel = Mathf.Clamp(theValue, 0f, 1f);
		AudioListener.volume = itsVolumeLevel;
		// The key must match the one read in Start exactly.
		PlayerPrefs.SetFloat("UserPrefs_AudoiVolumeMaster", itsVolumeLevel);
		PlayerPrefs.Save();
	}
}
