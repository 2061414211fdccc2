// Stand-in for the game engine, which cannot run here: time, screen, input, saved preferences and the
// immediate-mode GUI, as the game's scripts use them. The host sets what a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 600;
	}

	public static class Application
	{
		public static bool isEditor => false;

		/// <summary>Ends the host's run.</summary>
		public static void Quit() { EngineHost.hasQuit = true; }
	}

	public static class Input
	{
		internal static readonly HashSet<string> itsKeys = new HashSet<string>();
		internal static readonly HashSet<string> itsButtons = new HashSet<string>();
		internal static HashSet<string> itsButtonsLastFrame = new HashSet<string>();
		internal static HashSet<string> itsButtonsDown = new HashSet<string>();
		internal static readonly Dictionary<string, float> itsAxes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(string name) => itsKeys.Contains(name);
		public static bool GetButton(string name) => itsButtons.Contains(name);

		/// <summary>True in the first frame that the button is held.</summary>
		public static bool GetButtonDown(string name) => itsButtonsDown.Contains(name);

		public static float GetAxis(string name) => itsAxes.TryGetValue(name, out float v) ? v : 0;

		internal static void NextFrame()
		{
			itsButtonsDown = new HashSet<string>(itsButtons);
			itsButtonsDown.ExceptWith(itsButtonsLastFrame);
			itsButtonsLastFrame = new HashSet<string>(itsButtons);
		}
	}

	/// <summary>Kept in a plain text file in the working folder, read on first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		internal const string FileName = "PlayerPrefs.txt";

		private static Dictionary<string, string> itsValues;

		private static Dictionary<string, string> Values()
		{
			if (itsValues != null) return itsValues;
			itsValues = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (string line in File.ReadAllLines(FileName)) {
					string[] pair = line.Split('\t');
					if (pair.Length == 2) itsValues[pair[0]] = pair[1];
				}
			return itsValues;
		}

		/// <summary>Forgets what was read, so the file is read again, as at a new start.</summary>
		internal static void Reload() { itsValues = null; }

		public static int GetInt(string key, int defaultValue) =>
			Values().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

		public static float GetFloat(string key, float defaultValue) =>
			Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

		public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values()[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values()) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FileName, lines);
		}
	}

	/// <summary>Draws nothing: what a frame's OnGUI calls would draw is kept for the host to print.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		private static readonly Stack<Vector2> itsGroups = new Stack<Vector2>();

		private static Vector2 Offset => itsGroups.Count > 0 ? itsGroups.Peek() : Vector2.zero;

		public static void BeginGroup(Rect position) => itsGroups.Push(Offset + new Vector2(position.x, position.y));

		public static void EndGroup() => itsGroups.Pop();

		/// <summary>The rect in screen pixels, through the group and the matrix.</summary>
		private static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(Offset + new Vector2(r.x, r.y));
			Vector3 b = matrix.MultiplyPoint3x4(Offset + new Vector2(r.xMax, r.yMax));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text)) EngineHost.itsLabels.Add((ToScreen(position), text));
		}

		/// <summary>True once, when the host's GUI click falls inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = ToScreen(position);
			EngineHost.itsButtons.Add(r);
			if (EngineHost.itsGuiClick is Vector2 p && p.x >= r.xMin && p.x < r.xMax && p.y >= r.yMin && p.y < r.yMax) {
				EngineHost.itsGuiClick = null;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture2D image) { }

		internal static void NewFrame()
		{
			itsGroups.Clear();
			matrix = Matrix4x4.identity;
		}
	}
}
