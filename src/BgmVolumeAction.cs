using UnityEngine;

[System.Serializable]
public class BgmVolumeAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private float itsValumeLevel;

  public void Start ()
  {
	// The pref key is read and written with this exact spelling, so renaming it loses saved
	// levels; 0.3 is used when no level is saved.
	itsValumeLevel =
	   PlayerPrefs.GetFloat( "UserPrefs_AudoiVolumeBgm", 0.3f );
	((ConsoleKnobAction)GetComponent( typeof(ConsoleKnobAction) )).SetValue( itsValumeLevel );
	BgmPlayer.SetSoundVolume( itsValumeLevel );
  }
  
  //----
  public void KnobTurnd( float theValue ) {
    // Clamped again here because the value arrives through SendMessage from any sender.
    itsValumeLevel = Mathf.Clamp(theValue, 0.0f, 1.0f);
    BgmPlayer.SetSoundVolume( itsValumeLevel );
  }

  //----
  public void KnobStopped( float theValue ) {
    itsValumeLevel = Mathf.Clamp(theValue, 0.0f, 1.0f);
    BgmPlayer.SetSoundVolume( itsValumeLevel );
	// Saved only when the knob is released, not on every drag step, to avoid a disk write per
	// frame.
	PlayerPrefs.SetFloat( "UserPrefs_AudoiVolumeBgm", itsValumeLevel );
	PlayerPrefs.Save();
  }
}
