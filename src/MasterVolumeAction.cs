using UnityEngine;
using System;
using System.Runtime.CompilerServices;

[Serializable]
public class MasterVolumeAction : MonoBehaviour
{
	private float itsValumeLevel;

	public virtual void Start()
	{
		// The key must be the same here and in KnobStopped. When nothing has been saved, 0.8 is
		// used.
		itsValumeLevel = PlayerPrefs.GetFloat("UserPrefs_AudoiVolumeMaster", 0.8f);
		((ConsoleKnobAction)GetComponent(typeof(ConsoleKnobAction))).SetValue(itsValumeLevel);
		AudioListener.volume = itsValumeLevel;
	}

	public virtual void KnobTurnd(float theValue)
	{
		// Turning changes the volume live but does not save it. Only KnobStopped writes it to
		// prefs.
		itsValumeLevel = Mathf.Clamp(theValue, 0f, 1f);
		AudioListener.volume = itsValumeLevel;
	}

	public virtual void KnobStopped(float theValue)
	{
		itsValumeLevel = Mathf.Clamp(theValue, 0f, 1f);
		AudioListener.volume = itsValumeLevel;
		PlayerPrefs.SetFloat("UserPrefs_AudoiVolumeMaster", itsValumeLevel);
		PlayerPrefs.Save();
	}

	public virtual void Main()
	{
	}
}
