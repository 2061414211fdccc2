using System.Collections;
using UnityEngine;

/// <summary>
/// Camera for the opening sequence. It shows the shaft for a moment, then starts the music and,
/// a bar later, the run.
/// </summary>
public class PrologueCameraMotor : MonoBehaviour
{
	private Camera	itsCamera;

	public void Awake()
	{
		itsCamera = GetComponent<Camera>();
		itsCamera.enabled = false;
	}

	public IEnumerator StartPrologue(GameWorldController theHost)
	{
		itsCamera.enabled = true;
		yield return new WaitForSeconds(2.0f);
		// The music starts and the player gets ready; the run starts one bar of 8 beats later.
		theHost.PrologueTiming(1);
		yield return new WaitForSeconds(0.143f * 8);
		theHost.PrologueTiming(2);
		itsCamera.enabled = false;
	}
}
