using UnityEngine;

/// <summary>
/// Quits the game when the button locks.
/// </summary>
public class QuitButtonAction : MonoBehaviour
{
	public void ButtonLocked(bool theValue)
	{
		if(theValue) ((GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController))).ButtonCommand(9);
	}
}
