/*
 * Shows a paged help overlay built from text assets. ButtonLocked sets a flag, which the Start
 * coroutine polls. It shows the overlay after a delay and hides it when the flag clears, then
 * sends command 1 to the console. OnGUI draws the current page, a page counter and
 * first/previous/next/last buttons, which turn into inert textures at either end.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class HelpButtonAction : MonoBehaviour
{
	public TextAsset[] itsHelpText;

	public GUIStyle itsHelpStyle;

	public GUIStyle itsPageLtStyle;

	public GUIStyle itsPageRtStyle;

	public GUIStyle itsTopButtonStyle;

	public GUIStyle itsPrevButtonStyle;

	public GUIStyle itsNextButtonStyle;

	public GUIStyle itsLastButtonStyle;

	public Texture2D itsTopButtonTexture;

	public Texture2D itsPrevButtonTexture;

	public Texture2D itsNextButtonTexture;

	public Texture2D itsLastButtonTexture;

	private GameConsoleController itsConsoleController;

	private bool itsHelpFlag;

	private bool itsDisplayFlag;

	private int itsPageBound;

	private int itsPageIndex;

	private Matrix4x4 itsGuiMatrix;

	public virtual void Awake()
	{
		itsDisplayFlag = false;
		// Page count is the number of text assets, and the valid indices run from 0 to count minus
		// 1.
		itsPageBound = itsHelpText.Length;
		itsPageIndex = 0;
	}

	public virtual IEnumerator Start()
	{
		// The console controller is taken from the root of this object's hierarchy.
		itsConsoleController = (GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController));
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
		itsHelpFlag = false;
		while (true)
		{
			while (!itsHelpFlag)
			{
				yield return new WaitForSeconds(0.1f);
			}
			// The overlay appears 0.3 s after the flag rises and stays at least 0.5 s. A release
			// during that time is only noticed afterwards.
			yield return new WaitForSeconds(0.3f);
			itsDisplayFlag = true;
			yield return new WaitForSeconds(0.5f);
			while (itsHelpFlag)
			{
				yield return new WaitForSeconds(0.1f);
			}
			// Hides first, then waits 0.3 s before notifying the console with command 1.
			itsDisplayFlag = false;
			yield return new WaitForSeconds(0.3f);
			itsConsoleController.ButtonCommand(1);
		}
	}

	public virtual void OnGUI()
	{
		if (itsDisplayFlag)
		{
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;
			// Coordinates are in the space set by the GUI matrix.
			GUI.Label(new Rect(120f, 20f, 560f, 510f), itsHelpText[itsPageIndex].text, itsHelpStyle);
			// The label and the counter are drawn into the same rectangle with different styles.
			GUI.Label(new Rect(150f, 555f, 90f, 20f), "page :", itsPageLtStyle);
			// Shown one-based, e.g. index 0 of 3 pages reads "1 / 3".
			GUI.Label(new Rect(150f, 555f, 90f, 20f), (itsPageIndex + 1) + " / " + itsPageBound, itsPageRtStyle);
			// On the first page the first and previous controls are drawn as plain textures and
			// cannot be clicked.
			if (0 < itsPageIndex)
			{
				if (GUI.Button(new Rect(288f, 548f, 32f, 32f), String.Empty, itsTopButtonStyle))
				{
					itsPageIndex = 0;
				}
				if (GUI.Button(new Rect(352f, 548f, 32f, 32f), String.Empty, itsPrevButtonStyle))
				{
					itsPageIndex--;
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(288f, 548f, 32f, 32f), itsTopButtonTexture);
				GUI.DrawTexture(new Rect(352f, 548f, 32f, 32f), itsPrevButtonTexture);
			}
			// The last page is bound minus 1. On it, next and last become plain textures.
			if (itsPageIndex < itsPageBound - 1)
			{
				if (GUI.Button(new Rect(416f, 548f, 32f, 32f), String.Empty, itsNextButtonStyle))
				{
					itsPageIndex++;
				}
				if (GUI.Button(new Rect(480f, 548f, 32f, 32f), String.Empty, itsLastButtonStyle))
				{
					itsPageIndex = itsPageBound - 1;
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(416f, 548f, 32f, 32f), itsNextButtonTexture);
				GUI.DrawTexture(new Rect(480f, 548f, 32f, 32f), itsLastButtonTexture);
			}
		}
	}

	public virtual void ButtonLocked(bool theValue)
	{
		// Pressing sends command 3 and raises the flag. Releasing only lowers it and the coroutine
		// handles hiding.
		if (theValue)
		{
			itsConsoleController.ButtonCommand(3);
			itsHelpFlag = true;
		}
		else
		{
			itsHelpFlag = false;
		}
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		// Replaces the matrix that OnGUI applies from the next frame on.
		itsGuiMatrix = theGuiMatrix;
	}
}
