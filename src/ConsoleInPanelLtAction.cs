/*
 * Drives a flip-open console panel that reveals the sibling MasterVolumeKnob and BgmVolumeKnob. A
 * press shows the pushed frame. A release over the panel sets isPanelOpen through
 * OnMouseUpAsButton. OnMouseUp then plays the open sound, moves both knobs to local x 0 and starts
 * the hold timer. Update closes the panel once itsHoldTime passes with the cursor off the panel
 * and neither knob being dragged. Closing moves the knobs to x -1 and restores the closed frame.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleInPanelLtAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private AudioSource itsAudioSource;
  private Renderer itsRenderer;

  private UnitPlaneUtil itsPlane;
  
  private Transform itsMasterVolume;
  private ConsoleKnobAction itsMasterVolumeAction;
  
  private Transform itsBgmVolume;
  private ConsoleKnobAction itsBgmVolumeAction;
  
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
	
	// The siblings must be named exactly so under the same parent for the lookups to find them.
	itsMasterVolume = transform.parent.Find("MasterVolumeKnob");
        itsMasterVolumeAction = (ConsoleKnobAction)itsMasterVolume
           .GetComponent( typeof(ConsoleKnobAction) );

	itsBgmVolume = transform.parent.Find("BgmVolumeKnob");
        itsBgmVolumeAction = (ConsoleKnobAction)itsBgmVolume
           .GetComponent( typeof(ConsoleKnobAction) );

	itsMainCamera = Camera.main;
  }
  
  public void Update()
  {
	  int itsBlankPosition;
	  Vector3 itsPosition;
	  
	  if( isPanelOpen ) {
	// Each open frame, hovering the panel or dragging a knob pushes the deadline forward. With
	// itsHoldTime 3, a cursor that leaves at t = 10 closes the panel on the first frame after t =
	// 13.
	if ( itsRenderer.bounds.IntersectRay
	     (itsMainCamera.ScreenPointToRay( Input.mousePosition )) )
	    { itsCloseTime = Time.time + itsHoldTime; }
		else
	if ( itsMasterVolumeAction.GetBusy() ||
	     itsBgmVolumeAction.GetBusy() )
	    { itsCloseTime = Time.time + itsHoldTime; }
		else
	if ( Time.time > itsCloseTime ) {
            // Only local x is changed, so each knob keeps its own y and z.
            itsBlankPosition = -1;
            itsPosition = itsMasterVolume.localPosition;
            itsPosition.x = itsBlankPosition;
            itsMasterVolume.localPosition = itsPosition;
            itsPosition = itsBgmVolume.localPosition;
            itsPosition.x = itsBlankPosition;
            itsBgmVolume.localPosition = itsPosition;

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
      // isPanelOpen is already true here on the opening click, because OnMouseUpAsButton runs
      // before OnMouseUp; a release away from the panel takes the closed branch.
      if ( isPanelOpen ) {
	      
         itsAudioSource.PlayOneShot( itsOpenSound, itsSoundVolume );
	      itsPlane.SetUV( new Rect( 0.3982375f, 0.0234375f,
							 0.078125f, 0.140625f )
              , 0 );

         Vector3 itsPosition = itsMasterVolume.localPosition;
         itsPosition.x = 0.0f;
         itsMasterVolume.localPosition = itsPosition;
         itsPosition = itsBgmVolume.localPosition;
         itsPosition.x = 0.0f;
         itsBgmVolume.localPosition = itsPosition;
         // The hold timer starts here, so Update has a valid deadline from the first open frame.
         itsCloseTime = Time.time + itsHoldTime;
	}
      else
	      itsPlane.SetUV( new Rect( 0.1482375f, 0.0234375f,
			      0.078125f, 0.140625f )
	              , 0 );
     }
}

public void OnMouseUpAsButton()
{
if ( isPanelPushed )
{
  // A release away from the panel never reaches here, so the panel stays closed.
  isPanelOpen = true;
}
}

}
