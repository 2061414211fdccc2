using System.Collections;
using UnityEngine;

/// <summary>
/// The in-game display: depth and points while descending and in the epilogue. At the end of a
/// run it hands the result on to the main display.
/// </summary>
public class PlayerDisplayManager : MonoBehaviour
{
	public GUIStyle				itsDisplayStyle;

	private MainDisplayManager	itsMainDisplay;
	private string				itsDisplayText;
	private bool				itsDisplayFlag;
	private int					itsGameLevel;
	private float				itsLastDepth;
	private int					itsPoint;
	private int					itsHit;
	private Matrix4x4			itsGuiMatrix;

	public void Start()
	{
		itsMainDisplay = (MainDisplayManager)GameObject.Find("MainDisplay").GetComponent(typeof(MainDisplayManager));
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public void OnGUI()
	{
		if(itsDisplayFlag){
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;
			GUI.Label(new Rect(20, 20, 360, 40), itsDisplayText, itsDisplayStyle);
			GUI.Label(new Rect(420, 20, 360, 40), "得点：" + itsPoint + "　命中：" + itsHit, itsDisplayStyle);
		}
	}

	/// <summary>
	/// Keeps the level for the result and clears the last run's figures.
	/// </summary>
	public void SetGameLevel(int theLevel)
	{
		itsGameLevel = theLevel;
		itsLastDepth = 0;
		itsPoint = 0;
		itsHit = 0;
	}

	public void GameInfo(float theDepth)
	{
		EpilogueInfo(theDepth);
		itsDisplayFlag = true;
	}

	public void EnemyInfo(int thePoint, int theHit)
	{
		itsPoint += thePoint;
		itsHit += theHit;
	}

	/// <summary>
	/// Updates the depth without turning the display on, so it stays off once StopInfo has run.
	/// </summary>
	public void EpilogueInfo(float theDepth)
	{
		itsLastDepth = theDepth;
		itsDisplayText = "深度：" + theDepth.ToString("F1") + "m";
	}

	public void StopInfo()
	{
		itsDisplayFlag = false;
		itsMainDisplay.SetResult(itsGameLevel, itsLastDepth, itsPoint, GetBonus(), true);
	}

	public IEnumerator FailInfo()
	{
		itsDisplayText = "ゲーム失敗";
		yield return new WaitForSeconds(2.0f);
		itsDisplayFlag = false;
		itsMainDisplay.SetResult(itsGameLevel, itsLastDepth, itsPoint, GetBonus(), false);
	}

	/// <summary>
	/// The share of the points on offer that were won, in percent.
	/// </summary>
	private int GetBonus()
	{
		if(EnemyAction.itsPointStat <= 0) return 0;
		return Mathf.FloorToInt(100.0f * itsPoint / EnemyAction.itsPointStat);
	}

	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
