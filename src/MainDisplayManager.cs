/*
 * Draws a status line, a seven-entry high-score table and an info text while shown. DisplayOn and
 * DisplayOff switch the drawing. Start loads the saved records and builds the table text.
 * SetResult scores a finished game, inserts the score into the table, saves the table if it
 * changed and rebuilds the text, marking the new entry.
 */
using UnityEngine;
using System;

[Serializable]
public class MainDisplayManager : MonoBehaviour
{
	public TextAsset itsVersionText;

	public TextAsset itsInfoText;

	public GUIStyle itsDisplayStyle;

	public GUIStyle itsRecordStyle;

	private string itsDisplayText;

	private string itsRecordTextL;

	private string itsRecordTextR;

	private string itsRecordTextU;

	private string itsHelpText;

	private int itsPhase;

	private float itsLastDepth;

	private int itsLastPoint;

	private bool itsLastClear;

	private int itsLastScore;

	private int[] itsRecord;

	private int itsLastRecordIndex;

	private float[] itsScoreRate;

	private Matrix4x4 itsGuiMatrix;

	public virtual void Awake()
	{
		itsDisplayText = String.Empty;
		itsRecordTextL = String.Empty;
		itsRecordTextR = String.Empty;
		itsRecordTextU = String.Empty;
		itsPhase = 0;
		itsLastDepth = 0;
		itsLastPoint = 0;
		itsLastClear = false;
		// One rate per level, so theLevel passed to SetResult must be 0 to 3.
		itsScoreRate = new float[4];
		itsScoreRate[0] = 0.02f;
		itsScoreRate[1] = 0.2f;
		itsScoreRate[2] = 1f;
		itsScoreRate[3] = 5f;
	}

	public virtual void Start()
	{
		// Eight slots: seven saved ranks plus slot 7, which catches the entry pushed off the
		// bottom during insertion.
		itsRecord = new int[8];
		itsRecord[0] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord1", 0);
		itsRecord[1] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord2", 0);
		itsRecord[2] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord3", 0);
		itsRecord[3] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord4", 0);
		itsRecord[4] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord5", 0);
		itsRecord[5] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord6", 0);
		itsRecord[6] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord7", 0);
		// Index 7 means no entry gets the update marker.
		itsLastRecordIndex = 7;
		MakeRecordText();
		itsDisplayText = "Welcome to " + itsVersionText.text;
		itsHelpText = itsInfoText.text;
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual void OnGUI()
	{
		if (0 < itsPhase)
		{
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;
			GUI.BeginGroup(new Rect(120f, 20f, 560f, 560f));
			GUI.Label(new Rect(0f, 0f, 560f, 40f), itsDisplayText, itsDisplayStyle);
			// Rank labels and scores share one rectangle with different styles.
			GUI.Label(new Rect(0f, 42f, 120f, 240f), itsRecordTextL, itsDisplayStyle);
			GUI.Label(new Rect(0f, 42f, 120f, 240f), itsRecordTextR, itsRecordStyle);
			GUI.Label(new Rect(125f, 42f, 100f, 240f), itsRecordTextU, itsDisplayStyle);
			GUI.Label(new Rect(0f, 294f, 560f, 260f), itsHelpText, itsDisplayStyle);
			GUI.EndGroup();
		}
	}

	public virtual void DisplayOn()
	{
		itsPhase = 1;
	}

	public virtual void DisplayOff()
	{
		itsPhase = 0;
	}

	public virtual void SetResult(int theLevel, float theDepth, int thePoint, int theBonus, bool theClearFlag)
	{
		int theIndex;
		itsLastDepth = theDepth;
		itsLastPoint = thePoint;
		itsLastClear = theClearFlag;
		if (theClearFlag)
		{
			// Scores are stored as value times 10 plus the level, so the last digit keeps the
			// level. A clear at level 2 with point 3 and bonus 4 gives floor(500*3*1)=1500, plus
			// 16 is 1516, stored as 15162.
			itsLastScore = (Mathf.FloorToInt(500 * thePoint * itsScoreRate[theLevel]) + theBonus * theBonus) * 10 + theLevel;
		}
		else
		{
			// A failure scales by depth instead: depth 120.5, point 2, level 1 gives
			// floor(48.2)=48, stored as 481.
			itsLastScore = Mathf.FloorToInt(theDepth * thePoint * itsScoreRate[theLevel]) * 10 + theLevel;
		}
		itsLastRecordIndex = 7;
		// Above 9 means the scored part is at least 1, so a zero result never enters the table.
		if (9 < itsLastScore)
		{
			theIndex = 6;
			// Walks up from rank 7, shifting each lower score down one slot, and stops at the
			// first score that is not lower, so a tie stays above the new entry. For records 500,
			// 300, 100 and a new 350, it settles at index 1.
			while (0 <= theIndex)
			{
				if (itsRecord[theIndex] < itsLastScore)
				{
					itsRecord[theIndex + 1] = itsRecord[theIndex];
					itsRecord[theIndex] = itsLastScore;
					itsLastRecordIndex = theIndex;
					theIndex--;
				}
				else
				{
					break;
				}
			}
		}
		// Saves only when the new score made the top seven.
		if (itsLastRecordIndex < 7)
		{
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord1", itsRecord[0]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord2", itsRecord[1]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord3", itsRecord[2]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord4", itsRecord[3]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord5", itsRecord[4]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord6", itsRecord[5]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord7", itsRecord[6]);
			PlayerPrefs.Save();
		}
		MakeRecordText();
		// Integer division drops the level digit before formatting with group separators.
		itsDisplayText = (itsLastClear ? "ゲームクリア" : "ゲーム失敗") + "　得点：" + Mathf.FloorToInt(itsLastScore / 10).ToString("N0");
	}

	private void MakeRecordText()
	{
		int theIndex;
		// With no records, the texts keep their previous values, which are empty at first.
		if (0 >= itsRecord[0])
		{
			return;
		}
		itsRecordTextL = " 【高得点記録】\n";
		itsRecordTextR = "\n";
		itsRecordTextU = "\n";
		theIndex = 0;
		// Stops at the first empty (zero) slot and marks the row at itsLastRecordIndex.
		while (theIndex < 7)
		{
			if (0 < itsRecord[theIndex])
			{
				itsRecordTextL = itsRecordTextL + "  " + (theIndex + 1).ToString("F0") + ":\n";
				itsRecordTextR = itsRecordTextR + Mathf.FloorToInt(itsRecord[theIndex] / 10).ToString("N0") + "\n";
				if (theIndex == itsLastRecordIndex)
				{
					itsRecordTextU += "<更新\n";
				}
				else
				{
					itsRecordTextU += "\n";
				}
				theIndex++;
				continue;
			}
			break;
		}
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
