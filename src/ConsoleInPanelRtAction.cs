/*
 * Drives the right-hand flip-open console panel that reveals the sibling GameLevelKnob selector.
 * It follows the same press, release and hold-timer sequence as the left panel. Its open frame is
 * different, and closing moves the selector to local x 1 instead of -1. The panel stays open while
 * the cursor is over it or the selector is being dragged.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleInPanelRtAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private AudioSource itsAudioSource;
  private Renderer itsRenderer;
  private UnitPlaneUtil itsPlane;
  
  private Transform itsLevelSwitch;
  private ConsoleSelectorAction itsLevelSwitchAction;
  
  private Camera itsMainCamera;
  
  /** Duration until panel automatically close */
  public float itsHoldTime;//==== __PARAMETER__

  public AudioClip itsPushSound;
  public AudioClip itsOpenSound;
  public AudioClip itsCloseSound;
  public float itsSoundVolume;
  
  private bool isPanelOpen;
  private bool isPanelPushed;
  private float itsCloseTime;
  //------------------------------------

  public void Awake()
  {  itsAudioSource = GetComponent<AudioSource>();
     itsRenderer = GetComponent<Renderer>();
     isPanelOpen = false;
     isPanelPushed = false;
  }

  public void Start ()
  {
	itsPlane = (UnitPlaneUtil)GetComponent( typeof(UnitPlaneUtil) );
	
	// The selector must be a sibling named GameLevelKnob carrying a ConsoleSelectorAction.
	itsLevelSwitch = transform.parent.Find("GameLevelKnob");
        itsLevelSwitchAction = (ConsoleSelectorAction)itsLevelSwitch
           .GetComponent( typeof(ConsoleSelectorAction) );

	itsMainCamera = Camera.main;
  }
  
  public void Update()
  {
	  int itsBlankPosition;
	  Vector3 itsPosition;
	  
	  if( isPanelOpen ) {
	// Hovering or dragging keeps resetting the deadline to the current time plus itsHoldTime. The
	// panel closes only after a full hold time with neither happening.
	if ( itsRenderer.bounds.IntersectRay
	     (itsMainCamera.ScreenPointToRay( Input.mousePosition )) )
	    { itsCloseTime = Time.time + itsHoldTime; }
		else
	if ( itsLevelSwitchAction.GetBusy() ) {
	    itsCloseTime = Time.time + itsHoldTime; }
		else
	if ( Time.time > itsCloseTime ) {
	    // Only local x is changed when the selector is moved aside.
	    itsBlankPosition = 1;
            itsPosition = itsLevelSwitch.localPosition;
            itsPosition.x = itsBlankPosition;
            itsLevelSwitch.localPosition = itsPosition;
		        
	    // The close sound plays at half of itsSoundVolume.
	    itsAudioSource.PlayOneShot( itsCloseSound, itsSoundVolume*0.5f );		
            itsPlane.SetUV( new Rect( 0.1482375f, 0.0234375f,
                              0.078125f, 0.140625f )
	                  , 0 );
	isPanelOpen = false;
	}
	}
  }
	
public void OnMouseDown()
{ if ( !isPanelOpen && !isPanelPushed ) {
	      isPanelPushed = true;
	      itsAudioSource.PlayOneShot( itsPushSound, itsSoundVolume );
	      itsPlane.SetUV( new Rect( 0.2732375f, 0.0234375f,
					            0.078125f, 0.140625f )
	                   , 0 );
      }
}

public void OnMouseUp()
{ if ( isPanelPushed ) {
	  isPanelPushed = false;
     // isPanelOpen is set by OnMouseUpAsButton, which Unity calls before this method, so this
     // branch reacts to the state after this click.
     if ( isPanelOpen ) {
	   itsAudioSource.PlayOneShot( itsOpenSound, itsSoundVolume );
	   // The open frame here uses u 0.5232375, where the left panel uses 0.3982375.
	   itsPlane.SetUV( new Rect( 0.5232375f, 0.0234375f,
	                                  0.078125f, 0.140625f )
	              , 0 );

         Vector3 itsPosition = itsLevelSwitch.localPosition;
         itsPosition.x = 0.0f;
         itsLevelSwitch.localPosition = itsPosition;
         // The deadline is set when opening, so the first Update check has a valid time.
         itsCloseTime = Time.time + itsHoldTime;	 
	}
	else
	      itsPlane.SetUV( new Rect( 0.1482375f, 0.0234375f,
		                0.078125f, 0.140625f )
	              , 0 );
     }
  }

/// <summary>
/// Runs only on a release over the panel, and before OnMouseUp.
/// </summary>
public void OnMouseUpAsButton()
{ if ( isPanelPushed ) { isPanelOpen = true; }
}

}
