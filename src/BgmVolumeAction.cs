/*
 * Restores the saved background music volume (default 0.3) into the sibling knob and BgmPlayer at
 * start. It applies the volume live while the knob turns, and saves it to PlayerPrefs only when
 * the knob is released.
 */
using UnityEngine;

[System.Serializable]
public class BgmVolumeAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private float itsVolumeLevel;

  public void Start ()
  {
	itsVolumeLevel =
	   PlayerPrefs.GetFloat( "UserPrefs_AudoiVolumeBgm", 0.3f );
	((ConsoleKnobAction)GetComponent( typeof(ConsoleKnobAction) )).SetValue( itsVolumeLevel );
	BgmPlayer.SetSoundVolume( itsVolumeLevel );
  }
  
  //----
  public void KnobTurnd( float theValue ) {
    itsVolumeLevel = Mathf.Clamp(theValue, 0.0f, 1.0f);
    BgmPlayer.SetSoundVolume( itsVolumeLevel );
  }

  //----
  public void KnobStopped( float theValue ) {
    itsVolumeLevel = Mathf.Clamp(theValue, 0.0f, 1.0f);
    BgmPlayer.SetSoundVolume( itsVolumeLevel );
	// The key must match the one read in Start, or the saved level is never restored.
	PlayerPrefs.SetFloat( "UserPrefs_AudoiVolumeBgm", itsVolumeLevel );
	PlayerPrefs.Save();
  }
}
