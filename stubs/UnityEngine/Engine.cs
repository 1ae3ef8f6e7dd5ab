// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call, as plain state.
// Time, input (set by the host), the screen, saves, levels and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {

		public static float deltaTime, time;
		public static float timeScale = 1;
	}

	public static class Screen {

		public static int width = 1024, height = 768;
	}

	public static class Input {

		public static Vector3 mousePosition;
		static readonly bool[] held = new bool[3], heldBefore = new bool[3];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetMouseButton (int button) {
			return held[button];
		}

		public static bool GetMouseButtonDown (int button) {
			return held[button] && !heldBefore[button];
		}

		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains(key);
		}

		//for the host: what the player does
		public static void SetMouseButton (int button, bool down) {
			held[button] = down;
		}

		public static void PressKey (KeyCode key) {
			pressed.Add(key);
		}

		internal static void EndFrame () {
			Array.Copy(held, heldBefore, held.Length);
			pressed.Clear();
		}
	}

	//int values kept in one plain file, a line "key=value" each
	public static class PlayerPrefs {

		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		//for the host: where the saves are kept; setting it reads back what a run before saved there
		public static string path {
			get { return file; }
			set {
				file = value;
				values.Clear();
				if (File.Exists(value))
					foreach (string line in File.ReadAllLines(value))
						values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
			}
		}

		public static int GetInt (string key) {
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear();
		}

		public static void Save () {
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class Application {

		public static string loadedLevelName = "";

		//the level loads at the end of the frame
		public static void LoadLevel (string name) {
			Host.levelToLoad = name;
		}

		public static void Quit () {
			Host.quitting = true;
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogError (object message) {
			Console.WriteLine("ERROR: " + message);
		}
	}
}
