using System.Collections;
using UnityEngine;

/// <summary>
/// Music player on the music prefab: plays its clip from the start and counts beats from the time
/// since then, in loops of itsLoopBeats beats. It fades out and destroys its own object when stopped.
/// </summary>
public class BgmPlayer : MonoBehaviour
{
	public string		itsBgmTitle;
	/** Beats per second; 7 gives the 0.143 s beat that the callers wait for */
	public float		itsBeatRate;
	public int			itsLoopBeats;

	/// <summary>
	/// Shared by every player, so a volume set before a player exists reaches it too.
	/// </summary>
	[System.NonSerialized]
	private static float itsSoundVolume = 1;

	private AudioSource	itsAudioSource;
	private float		itsStartTime;
	private float		itsFadeLevel;

	public void Awake()
	{
		itsAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
		itsStartTime = Time.time;
		itsFadeLevel = 1;
		itsAudioSource.volume = itsSoundVolume;
	}

	public void Start()
	{
		itsAudioSource.Play();
	}

	public void Update()
	{
		itsAudioSource.volume = itsSoundVolume * itsFadeLevel;
	}

	private int GetBeats()
	{
		return Mathf.FloorToInt((Time.time - itsStartTime) * itsBeatRate);
	}

	public int GetBeatCount()
	{
		return GetBeats() % itsLoopBeats;
	}

	public int GetLoopCount()
	{
		return GetBeats() / itsLoopBeats;
	}

	public string RefBgmTitle()
	{
		return itsBgmTitle;
	}

	/// <summary>
	/// Fades out over theBeats beats, at once for 0, then destroys this player.
	/// </summary>
	public void StopBgm(float theBeats)
	{
		StartCoroutine(FadeSequence(theBeats / itsBeatRate));
	}

	private IEnumerator FadeSequence(float theFadeTime)
	{
		float theEndTime = Time.time + theFadeTime;

		while(Time.time < theEndTime){
			itsFadeLevel = (theEndTime - Time.time) / theFadeTime;
			yield return null;
		}
		itsFadeLevel = 0;
		itsAudioSource.volume = 0;
		Destroy(gameObject);
	}

	public static void SetSoundVolume(float theVolume)
	{
		itsSoundVolume = theVolume;
		foreach(BgmPlayer thePlayer in (BgmPlayer[])FindObjectsOfType(typeof(BgmPlayer))) thePlayer.Update();
	}
}
