// Stand-in for the Unity engine's static services (UnityEngine): time, screen, levels, keys, saved
// settings, the log, the immediate-mode GUI and the social (Game Center) sign-in. Keys are pressed by
// the start, GUI buttons are recorded each pass and clicked by their text, and the social stand-in's
// local user signs in, keeps the reported scores and prints the board.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		public static void LoadLevel(string name) => Engine.nextLevel = name;
		/// <summary>
		/// Nothing opens here; the address is only printed.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("Open URL " + url);
	}

	public enum KeyCode { Space, Escape, LeftShift, RightShift, F, P }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static void Press(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
		}
		public static void Release(KeyCode key) => held.Remove(key);

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool anyKey => held.Count > 0;
		/// <summary>
		/// There is no touch input in this stub: the count is always zero and the array is always
		/// empty.
		/// </summary>
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
	}

	// Kept in memory; Save writes them to a file that the next run reads.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pinball-playerprefs");
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Values.ContainsKey(key);
		internal static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";
		internal static void SetString(string key, string value) => Values[key] = value;
		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
		public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		/// <summary>
		/// Only this call writes the file; Unity also writes the settings when the application
		/// quits.
		/// </summary>
		public static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("Log: " + message);
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color;
		internal static readonly List<string> buttons = new List<string>(), labels = new List<string>();
		internal static string click;

		public static bool Button(Rect position, string text) => Press(text);
		public static bool Button(Rect position, string text, string style) => Press(text);
		public static bool Button(Rect position, Texture2D image) => Press(image ? image.name : "");
		public static void Label(Rect position, string text) => labels.Add(text);
		public static void Label(Rect position, string text, string style) => labels.Add(text);

		static bool Press(string text)
		{
			buttons.Add(text);
			if (text != click) return false;
			click = null;
			return true;
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// The body is empty, so nothing turns; Unity rotates the GUI drawing matrix about the
		/// pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			Engine.Print("Game Center: score " + score + " on " + board);
			callback?.Invoke(true);
		}

		public static void ShowLeaderboardUI()
		{
			Engine.Print("Game Center leaderboards:");
			foreach (var board in scores) Engine.Print("  " + board.Key + ": " + board.Value);
		}
	}

	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Engine.Print("Game Center: signed in");
			callback(true);
		}
	}
}
