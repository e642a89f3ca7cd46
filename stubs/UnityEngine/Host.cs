// Unity stand-in: the engine's application, input, keyboard, OnGUI and PlayerPrefs; not Unity's code.
// What a player would see is written to the console as a line; PlayerPrefs live in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName;
		internal static string next;

		public static bool isLoadingLevel { get { return next != null; } }

		// Completes at the end of the frame.
		public static void LoadLevel (string name) { next = name; }

		public static void OpenURL (string url) { Console.WriteLine("open URL: " + url); }
	}

	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void open (string path) {
			file = path;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static bool HasKey (string key) { return values.ContainsKey(key); }

		public static int GetInt (string key) { return HasKey(key) ? int.Parse(values[key]) : 0; }

		public static string GetString (string key) { return HasKey(key) ? values[key] : string.Empty; }

		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }

		public static void SetString (string key, string value) {
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard {
		internal static TouchScreenKeyboard open;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) {
			Console.WriteLine("keyboard opens: " + text);
			return open = new TouchScreenKeyboard { text = text };
		}
	}

	// OnGUI's layout: the labels and buttons of the frame are kept for the host to show; a button pressed by the host answers true once.
	public static class GUILayout {
		internal static List<string> shown = new List<string>();
		internal static string pressed;

		public static void Label (string text) { shown.Add("label: " + text); }

		public static bool Button (string text) {
			shown.Add("button: " + text);
			if(text != pressed) return false;
			pressed = null;
			return true;
		}

		public static void BeginHorizontal () { }

		public static void EndHorizontal () { }
	}
}
