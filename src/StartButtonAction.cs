using System.Collections;
using UnityEngine;

/// <summary>
/// Starts a game when the button locks: the console leaves with command 2 and a game world is
/// created; once the world has destroyed itself, command 1 returns to the console and the button
/// unlocks.
/// </summary>
public class StartButtonAction : MonoBehaviour
{
	public GameObject				itsGameWorld;

	private GameConsoleController	itsConsoleController;
	private GameObject				itsGameWorldInstance;

	public void Start()
	{
		itsConsoleController = (GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController));
	}

	public void ButtonLocked(bool theValue)
	{
		if(theValue){
			itsConsoleController.ButtonCommand(2);
			itsGameWorldInstance = (GameObject)Instantiate(itsGameWorld);
			StartCoroutine(GameSequence());
		}
	}

	private IEnumerator GameSequence()
	{
		while(itsGameWorldInstance) yield return new WaitForSeconds(0.1f);
		itsConsoleController.ButtonCommand(1);
		((ConsoleButtonAction)GetComponent(typeof(ConsoleButtonAction))).UnlockButton();
	}
}
