/*
 * Provides a four-step selector (0 to 3, starting at 2) driven by vertical drags, 10 pixels per
 * step. It is rotated to 45 − 30 × value degrees, so 0 sits at 45 and 3 at −45. Each step change
 * sends KnobTurnd and plays the attached AudioSource. A release sends KnobStopped, and GetBusy
 * reports an ongoing drag.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleSelectorAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private Transform itsTransform;
  private int itsValue; 
  private int itsBasePoint;
  private bool isKnobPushed;
  //------------------------------------

  public void Awake()
  {  itsTransform = transform;
     itsValue = 2;
     isKnobPushed = false;
  }
  
  public void OnMouseDown()
  {  isKnobPushed = true;
     // With value 2 and mouse y 300, the base is 280. Moving to y 296 gives 1.6, which rounds to
     // 2. Moving to y 294 gives 1.4, which rounds to 1.
     itsBasePoint = (int)(Input.mousePosition.y
		     - Mathf.FloorToInt( itsValue * 10 ));
  }
  
  public void OnMouseDrag()
  {  
     int itsNewValue;
     float itsRotAngle;
     Vector3 itsNewRotAngle;
     
     itsNewValue
	     = Mathf.RoundToInt(
	             Mathf.Clamp(
		     (Input.mousePosition.y - itsBasePoint) * 0.1f,
		     0.0f, 3.0f ) );
     
     if ( itsNewValue != itsValue ) { 
        itsValue = itsNewValue;
        itsRotAngle = 45 - itsValue * 30;
        itsNewRotAngle = itsTransform.localEulerAngles;
	      itsNewRotAngle.z = itsRotAngle;
        itsTransform.localEulerAngles = itsNewRotAngle;
    
        SendMessage("KnobTurnd", itsValue,
             SendMessageOptions.DontRequireReceiver);
	    // An AudioSource must be on the same object, and the click sounds once per step change.
	    GetComponent<AudioSource>().Play();
    }
  }

  public void OnMouseUp()
  {
     SendMessage( "KnobStopped", itsValue,
                  SendMessageOptions.DontRequireReceiver ); 
	  isKnobPushed = false;
  }
  
  public void SetValue( int theValue )
  {
	  float itsRotAngle;
	  Vector3 itsNewRotAngle;
	  
	  // This stores the value without clamping, sending a message or playing a sound.
	  itsValue = theValue;
	  itsRotAngle = 45 - itsValue * 30;
	  itsNewRotAngle = itsTransform.localEulerAngles;
	  itsNewRotAngle.z = itsRotAngle;
	  itsTransform.localEulerAngles = itsNewRotAngle;
  }

  public bool GetBusy() { return isKnobPushed; }
}
