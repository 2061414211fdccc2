/*
 * Controls an enemy whose life depends on the static shaft flag. While the shaft moves, the enemy
 * waits until VitalWound schedules an explosion 0.3 s later. At that point it may spawn the
 * explosion effect, reports its points to the player display and destroys itself. It also vanishes
 * above y 3.5. When the shaft is stopped, every enemy destroys itself on its next Update. Awake
 * adds each enemy to the static count and point totals.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAction : MonoBehaviour
{
  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private Transform itsTransform;
  [System.NonSerialized]
  private static PlayerDisplayManager itsPlayerDisplay;
  
  public GameObject itsExplosion;
  public int itsPoint;

  private float itsExplosionTime;

  [System.NonSerialized]
  public static int itsCountStat;
  [System.NonSerialized]
  public static int itsPointStat;
  [System.NonSerialized]
  private static bool isShaftMoving;
  //------------------------------------

  public void Awake()
  {  itsTransform = transform;
     // An hour ahead keeps the explosion branch idle until VitalWound sets a real time.
     itsExplosionTime = Time.time + 3600;
     itsCountStat++;
     // This class only increments the totals and never decrements them.
     itsPointStat += itsPoint;
  }

  public void Start()
  {  if ( !itsPlayerDisplay ) {
         itsPlayerDisplay = (PlayerDisplayManager)(GameObject.Find("PlayerDisplay")
             .GetComponent( typeof(PlayerDisplayManager) ));
     }
  }
  
  public void Update()
  {
     if ( isShaftMoving ) {
	     if ( Time.time > itsExplosionTime ) {
                 if ( itsExplosion ) {
		     // The effect is spawned only below y 1, but points are reported either way.
		     if ( itsTransform.position.y < 1 ) {
		Instantiate( itsExplosion, itsTransform.position,
		             itsTransform.rotation ); }}
		itsPlayerDisplay.EnemyInfo( itsPoint, 0);
		Destroy( gameObject );

	     } else {
	     if ( 3.5f < itsTransform.position.y ) {  Destroy( gameObject );  }
	 }} else { Destroy( gameObject ); }
  }

  public void VitalWound()
  {  itsExplosionTime = Time.time + 0.3f;
  }

public static void ShaftStarted()
{ isShaftMoving = true; }

public static void ShaftStopped()
{ isShaftMoving = false; }

}
