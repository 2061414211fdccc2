/*
 * Keeps the saved game level and the selector knob in step: it loads the level (default 2) into
 * the selector, and clamps and saves the value each time the knob stops.
 */
using UnityEngine;

public class GameLevelSelectAction : MonoBehaviour
{
	private int	itsGameLevel;

	public void Start()
	{
		itsGameLevel = PlayerPrefs.GetInt("UserPrefs_GameLevel", 2);
		((ConsoleSelectorAction)GetComponent(typeof(ConsoleSelectorAction))).SetValue(itsGameLevel);
	}

	public void KnobStopped(int theValue)
	{
		// Clamping keeps the saved level within 0 to 3, so a knob value of 5 is stored as 3.
		itsGameLevel = Mathf.Clamp(theValue, 0, 3);
		PlayerPrefs.SetInt("UserPrefs_GameLevel", itsGameLevel);
		PlayerPrefs.Save();
	}
}
