/*
 * Animates the boss eye by cycling quadrants of a 2×2 texture, forward through four frames and
 * back. The static table is built once. Update maps elapsed time to one of eight phases, seven
 * cycles per second. It changes the UV only when the phase changes.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBossEyeAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private UnitPlaneUtil itsPlane;

  [System.NonSerialized]
  private static Rect[] itsUvTable;
  private int itsPhase;
  private float itsStartTime;
  //------------------------------------

  public void Awake()
  {
	                         // The table is shared by every eye, so only the first Awake fills it.
	                         if( itsUvTable == null ) {
                     itsUvTable = new Rect[8];
                      itsUvTable[0] = new Rect(0.0f,0.0f,0.5f,0.5f);
                      itsUvTable[1] = new Rect(0.5f,0.0f,0.5f,0.5f);
                      itsUvTable[2] = new Rect(0.0f,0.5f,0.5f,0.5f);
                      itsUvTable[3] = new Rect(0.5f,0.5f,0.5f,0.5f);
                      itsUvTable[4] = new Rect(0.5f,0.5f,0.5f,0.5f);
                      itsUvTable[5] = new Rect(0.0f,0.5f,0.5f,0.5f);
                      itsUvTable[6] = new Rect(0.5f,0.0f,0.5f,0.5f);
                      itsUvTable[7] = new Rect(0.0f,0.0f,0.5f,0.5f);
  }
	  
	itsPlane = GetComponent<UnitPlaneUtil>();
	// Starting at −1 forces the first Update to set a frame.
	itsPhase = -1;

	itsStartTime = Time.time;
  }
  
  public void Update()
  {  int itsNextPhase;
  
     // Phase is floor(fraction × 7 + 0.5), giving 0 to 7. At 0.1 s the fraction is 0.7, so 4.9 +
     // 0.5 gives phase 5. Phases 0 and 7 each last half as long as the others.
     itsNextPhase = Mathf.FloorToInt
	 ( Mathf.Repeat( (Time.time - itsStartTime)*7.0f, 1.0f )*7.0f + 0.5f);
     
     
     if ( itsNextPhase !=itsPhase )
     { itsPhase = itsNextPhase;
       itsPlane.SetUV( itsUvTable
	               [itsPhase], 0 );
     }
  }
}
