using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays action lines on the example's scene, as a user would.</summary>
public static class Play
{
	/// <summary>A new scene with no saved preferences.</summary>
	public static void Fresh()
	{
		File.Delete("PlayerPrefs.txt");
		Scene.Build();
	}

	/// <summary>Plays the lines and returns the screen after the last one.</summary>
	public static string Lines(params string[] lines)
	{
		string screen = null;
		foreach (string line in lines) screen = Scene.Act(line) ?? screen;
		return screen;
	}

	/// <summary>Waits half a second at a time until the screen shows the text; null when it never does.</summary>
	public static string Until(string text, float seconds)
	{
		for (float t = 0; t < seconds; t += 0.5f) {
			string screen = Scene.Act("wait 0.5");
			if (screen.Contains(text)) return screen;
		}
		return null;
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public static T[] All<T>() where T : Component => (T[])Object.FindObjectsOfType(typeof(T));
}
