/*
 * Runs a background music demo button. Start waits until keys 3 and 6 are held together, zeroes
 * the button's local z, then loops forever. Each pass waits for ButtonLocked(true), spawns the
 * itsBgmPlayer prefab and reads its title. It then waits for ButtonLocked(false), stops the music
 * and waits until that instance is destroyed. Finally it sends console command 1. OnGUI draws the
 * loop and beat counter and the title only while a spawned player exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BgmButtonAction : MonoBehaviour
{
  public GameObject itsBgmPlayer;
  public GUIStyle itsDisplayStyle;
  public GUIStyle itsTitleStyle;

  //----< PRIVATE ATTRIBUTES: VARIABLE >------
  private GameConsoleController itsConsoleController;
  private GameObject itsBgmPlayerInstance;
  private BgmPlayer itsBgmPlayerScript;
  private string itsBgmTitle;

  private bool itsPlaybackFlag;
  private Matrix4x4 itsGuiMatrix;

  public IEnumerator Start () {
    itsConsoleController =
       (GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController));

    //----< for Resolution >---------
    itsGuiMatrix = ScreenManager.GetGuiMatrix( Vector2.zero, 1, 0 ); 
    //-------------------------------
	
    while ( !Input.GetKey("3") || !Input.GetKey("6") )
  { yield return new WaitForSeconds( 0.5f ); }
    // The loop above exits only on a poll where keys 3 and 6 are both held.
    yield return new WaitForSeconds( 0.1f );
    
    Vector3 itsPosition = transform.localPosition;
    itsPosition.z = 0.0f;
    transform.localPosition = itsPosition;
    itsPlaybackFlag = false;

    while (true)
  {
      // Polls every 0.1 s until ButtonLocked(true) sets the flag.
      while ( !itsPlaybackFlag )   { yield return new WaitForSeconds( 0.1f ); }
      yield return new WaitForSeconds( 0.3f );

      itsBgmPlayerInstance =
         GameObject.Instantiate( itsBgmPlayer );
      itsBgmPlayerScript = (BgmPlayer)itsBgmPlayerInstance
         .GetComponent(typeof(BgmPlayer));
      itsBgmTitle = itsBgmPlayerScript.RefBgmTitle();

      // While the flag stays set, it is polled every 0.143 s after this first wait.
      yield return new WaitForSeconds( 1.0f + 0.143f );
	  
      while ( itsPlaybackFlag ) { yield return new WaitForSeconds( 0.143f ); }
      
      // The loop below relies on Unity's destroyed-object check: the reference turns false once
      // the spawned player is gone.
      itsBgmPlayerScript.StopBgm( 8 * 4 );
      while ( itsBgmPlayerInstance )
  {
  yield return new WaitForSeconds( 0.143f );
  }
      
      yield return new WaitForSeconds( 0.3f );
      // Console command 1 is sent only after the player instance has disappeared.
      itsConsoleController.ButtonCommand( 1 );
  }
  }
  
  public void OnGUI()
  {
      int itsLoopCount;
      int itsBeatCount;

      //----< for Resolution Display >---------
      if ( itsBgmPlayerInstance ) {
      useGUILayout = false;
      GUI.matrix = itsGuiMatrix;
      
      // The loop count is the integer part and the beat count the three decimals. For example,
      // loop 5 and beat 12 show "5.012". A beat count of 1000 or more carries into the integer
      // part.
      itsLoopCount = itsBgmPlayerScript.GetLoopCount();
      itsBeatCount = itsBgmPlayerScript.GetBeatCount();
      GUI.Label( new Rect( 110, 200, 580, 200 ),
                 (itsLoopCount + itsBeatCount*0.001f).ToString("F3"),
                 itsDisplayStyle );
      GUI.Label( new Rect( 110, 400, 580, 100 ), itsBgmTitle, itsTitleStyle );
      }
      //----------------------------------------
  }
  
  public void ButtonLocked( bool theValue ) {
    if ( theValue ) {
      // Console command 4 is sent before the flag flips, so the Start loop sees the flag only
      // afterwards.
      itsConsoleController.ButtonCommand( 4 );
      itsPlaybackFlag = true;
    } else {
      itsPlaybackFlag = false;
    }
  }
  
  //--------
  public void ChangeGuiMatrix( Matrix4x4 theGuiMatrix )
  {  itsGuiMatrix = theGuiMatrix;  }
  //--------
}
