/*
 * Turns vertical mouse drags into a knob value between 0 and 1, where 100 pixels cover the full
 * range. The knob rotates by (0.5 − value) × 300 degrees about z, so 0 sits at +150 and 1 at −150.
 * It sends KnobTurnd on each change and KnobStopped on release. GetBusy reports an ongoing drag to
 * the panels.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleKnobAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private Transform itsTransform;
  private float itsValue; 
  private int itsBasePoint;
  private bool isKnobPushed;
  //------------------------------------

  public void Awake()
  {  itsTransform = transform;
     itsValue = 0.5f;
     isKnobPushed = false;
  }
  
  public void OnMouseDown()
  {  isKnobPushed = true;
     // The base point is offset so dragging continues from the current value. With value 0.3 and
     // mouse y 400, the base is 370, and moving to y 420 gives 0.5.
     itsBasePoint = (int)(Input.mousePosition.y - Mathf.FloorToInt(itsValue*100));
     
  }
  
  public void OnMouseDrag()
  {  
     float itsNewValue;
     float itsRotAngle;
     Vector3 itsNewRotAngle;
     
     itsNewValue
	     = Mathf.Clamp(
		     (Input.mousePosition.y - itsBasePoint) * 0.01f,
		     0.0f, 1.0f );
     
     if ( itsNewValue != itsValue ) { 
        itsValue = itsNewValue;
        itsRotAngle = (0.5f - itsValue) * 300.0f;
        itsNewRotAngle = itsTransform.localEulerAngles;
	      itsNewRotAngle.z = itsRotAngle;
        itsTransform.localEulerAngles = itsNewRotAngle;
    
        // The message goes only when the clamped value actually changes, so drags past either end
        // send nothing.
        SendMessage("KnobTurnd", itsValue, SendMessageOptions.DontRequireReceiver);
    }
  }

  public void OnMouseUp()
  {
     // KnobStopped is sent on every release after a press, even if the value never changed.
     SendMessage( "KnobStopped", itsValue,
                  SendMessageOptions.DontRequireReceiver );
	  isKnobPushed = false;
  }
  
  public void SetValue( float theValue ) {
	  float itsRotAngle;
	  Vector3 itsNewRotAngle;
	  
	  // The value is stored unclamped, and no message is sent.
	  itsValue = theValue;
	  itsRotAngle = ( 0.5f - itsValue ) * 300.0f;
	  itsNewRotAngle = itsTransform.localEulerAngles;
	  itsNewRotAngle.z = itsRotAngle;
	  itsTransform.localEulerAngles = itsNewRotAngle;
  }

  public bool GetBusy() { return isKnobPushed; }
}
