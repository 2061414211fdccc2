/*
 * Handles a console push button whose shadow sprite shows an up, pressed or latched frame. All
 * frames are 48×24 pixel regions of a 1024 atlas at x 72. The static itsActiveButton lets one
 * button be active at a time, and SetInterlock blocks new presses on all buttons. On a release
 * over the button, OnMouseUpAsButton runs before OnMouseUp. It latches or unlatches according to
 * isSelfLock and isSelfUnlock and sends ButtonLocked to sibling components.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleButtonAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private AudioSource itsAudioSource;
  private UnitPlaneUtil itsButtonShadow;
  
  private bool isButtonPushed;
  private bool isButtonActive;
  private bool isButtonLocked;

  public AudioClip itsInSound;
  public AudioClip itsOutSound;
  public float itsSoundVolume;
  
  public bool isSelfLock;
  public bool isSelfUnlock;

  [System.NonSerialized]
  private static GameObject itsActiveButton;

  [System.NonSerialized]
  private static bool itsInterlockFlag;
  //------------------------------------

  public void Awake() {
	itsAudioSource = GetComponent< AudioSource >();
    isButtonPushed = false;
    isButtonActive = false;
    isButtonLocked = false;
  }

  public void Start ()
  {  itsButtonShadow =
        (UnitPlaneUtil)(transform.Find("ButtonShadow")).gameObject
           .GetComponent(typeof(UnitPlaneUtil));
  }
  
  public void OnMouseDown()
  {
     if ( !isButtonPushed ) {
         // While any button is active or the interlock is set, the only press accepted is on this
         // button's own active state with isSelfUnlock. That press leaves the shadow frame
         // unchanged.
         if ( itsActiveButton || itsInterlockFlag ) {
         if ( isButtonActive && isSelfUnlock ) {
             isButtonPushed = true;
             itsAudioSource.PlayOneShot( itsInSound, itsSoundVolume );
		}
	 } else {
             isButtonPushed = true;
             isButtonActive = true;
             itsActiveButton = gameObject;

             // The pressed frame sits at pixel row 36.
             itsButtonShadow.SetUV
                ( new Rect(72.0f/1024.0f, 36.0f/1024.0f, 48.0f/1024.0f, 24.0f/1024.0f )
                , 0 );

             itsAudioSource.PlayOneShot( itsInSound, itsSoundVolume );
         }
	 }
  }

  public void OnMouseUp()
  {
     if ( isButtonPushed ) {
         isButtonPushed = false;
         // A latched button stays the active one and shows the frame at pixel row 68.
         if ( isButtonLocked ) {
         itsButtonShadow.SetUV
             ( new Rect(72.0f/1024.0f, 68.0f/1024.0f, 48.0f/1024.0f, 24.0f/1024.0f )
             , 0 );

	 } else {
		 // Clearing the shared slot lets other buttons be pressed again.
		 isButtonActive = false;
		 itsActiveButton = null;
	
         itsButtonShadow.SetUV
             ( new Rect(72.0f/1024.0f, 4.0f/1024.0f, 48.0f/1024.0f, 24.0f/1024.0f )
             , 0 );
	 }

         // The release sound plays on every release that follows an accepted press, latched or
         // not.
         itsAudioSource.PlayOneShot( itsOutSound, itsSoundVolume );
     }
  }

  /// <summary>
  /// Runs only when released over the button, and Unity calls it before OnMouseUp, so the shadow
  /// frame chosen there reflects the lock state after this click.
  /// </summary>
  public void OnMouseUpAsButton() {
     if ( isButtonPushed ) {
        if ( isButtonLocked ) {
            if ( isSelfUnlock ) {
    		isButtonLocked = false;
		SendMessage("ButtonLocked", false, SendMessageOptions.DontRequireReceiver);
	    }

	 } else {
            if ( isSelfLock ) {
            isButtonLocked = true;
            SendMessage("ButtonLocked", true, SendMessageOptions.DontRequireReceiver);
            }
	 }
     }
  }


public void UnlockButton()
{
	// Unlike an unlatching click, this sends no ButtonLocked message and plays no sound.
	if( isButtonLocked ) {
		isButtonLocked = false;
		isButtonActive = false;
		itsActiveButton = null;
		itsButtonShadow.SetUV
        ( new Rect(72.0f/1024.0f, 4.0f/1024.0f, 48.0f/1024.0f, 24.0f/1024.0f )
            , 0 );
	}
}

public static void SetInterlock( bool theValue )
{
	// The flag is static, so it blocks new presses on every ConsoleButtonAction at once.
	itsInterlockFlag = theValue;
}

}
