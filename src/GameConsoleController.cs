/*
 * Runs the console screen's phases. Start locks the console buttons, hides the gray cover, plays
 * the startup sound, turns the main display on, and then unlocks the buttons. ButtonCommand moves
 * to a new phase: any value above 1 turns the display off and locks the buttons, and a value of 1
 * or less reverses that. Phase 9 starts QuitSequence, which covers the screen, sets phase 10 and
 * quits.
 */
using System.Collections;
using UnityEngine;

public class GameConsoleController : MonoBehaviour
{
	public GUIStyle				itsDisplayStyle;

	private MainDisplayManager	itsMainDisplay;
	private GameObject			itsBlackScreen;
	private GameObject			itsGrayScreen;
	private int					itsGamePhase;
	private Matrix4x4			itsGuiMatrix;

	public void Awake()
	{
		itsGamePhase = 0;
	}

	public IEnumerator Start()
	{
		itsMainDisplay = (MainDisplayManager)transform.Find("MainDisplay").GetComponent(typeof(MainDisplayManager));
		itsBlackScreen = transform.Find("BlackScreen").gameObject;
		itsGrayScreen = transform.Find("GrayScreen").gameObject;
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

		yield return null;

		ConsoleButtonAction.SetInterlock(true);
		yield return new WaitForSeconds(0.5f);
		itsGrayScreen.SetActive(false);
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.2f);
		itsMainDisplay.DisplayOn();
		itsGamePhase = 1;
		ConsoleButtonAction.SetInterlock(false);
	}

	public void OnGUI()
	{
		// Application.Quit does nothing in the editor, so phase 10 draws a message there instead
		// of leaving the screen blank.
		if(itsGamePhase == 10 && Application.isEditor) {
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;
			GUI.BeginGroup(new Rect(120, 20, 560, 560));
			GUI.Label(new Rect(0, 0, 560, 560), "終了しました。ウインドウを閉じて下さい。", itsDisplayStyle);
			GUI.EndGroup();
		}
	}

	public void ButtonCommand(int theValue)
	{
		itsGamePhase = theValue;
		if(1 < itsGamePhase){
			itsMainDisplay.DisplayOff();
			// Buttons stay locked until a later call with a value of 1 or less unlocks them.
			ConsoleButtonAction.SetInterlock(true);
			switch(itsGamePhase){
			case 2:	itsBlackScreen.SetActive(false);
					break;
			// Phase 9 does not return; QuitSequence ends by quitting.
			case 9:	StartCoroutine(QuitSequence());
					break;
			default:break;
			}
		} else {
			ConsoleButtonAction.SetInterlock(false);
			itsBlackScreen.SetActive(true);
			itsMainDisplay.DisplayOn();
		}
	}

	private IEnumerator QuitSequence()
	{	yield return new WaitForSeconds(0.5f);
		itsGrayScreen.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		itsGamePhase = 10;
		Application.Quit();
	}

	/// <summary>
	/// Replaces the matrix OnGUI uses, so the message is scaled for a new screen layout.
	/// </summary>
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
