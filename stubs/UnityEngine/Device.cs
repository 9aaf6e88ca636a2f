// Stand-in for what the Unity engine reads from the phone: touches and keys (set by the host for the
// next frame), the screen, the app's data folder, opened addresses and the saved PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static bool GetKey(string name) { return Host.keys.Contains(name); }
		public static bool GetKeyDown(string name) { return Host.keysDown.Contains(name); }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseButton; }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }

		// The folder named by GAME_DATA_PATH, else one under the user's home.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cube-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	// Ints and strings, written by Save to a file in persistentDataPath and read back at the next start.
	public static class PlayerPrefs
	{
		class Saved
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Saved prefs = new Saved();
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			prefs = File.Exists(file) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(file)) : new Saved();
		}
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }

		public static int GetInt(string key) { int v; return prefs.ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { prefs.ints[key] = value; }
		public static string GetString(string key) { string v; return prefs.strings.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { prefs.strings[key] = value; }
	}

	// A box of the given size around its object's world position.
	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class BoxCollider : Collider { }
}
