// Stand-in for the Unity engine's runtime services: Time, Application, PlayerPrefs, Resources,
// Debug, Input, Screen and the attributes the scripts carry. Written from the game's calls;
// not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		static float scale = 1;
		internal static bool inFixedStep;
		static float frameDelta;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

		internal static void BeginFrame(float dt) {
			frameCount++;
			frameDelta = dt * scale;
			time += frameDelta;
		}
		internal static void Reset() { scale = 1; time = 0; frameDelta = 0; frameCount = 0; inFixedStep = false; }
	}

	public static class Application {
		/// <summary>Builds the named scene's objects; the host sets it.</summary>
		internal static Action<string> sceneBuilder;
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>The save folder: the setting GAME_DATA_PATH, else "data" under the working directory.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : path;
			}
		}

		// The smallest valid PNG: one transparent pixel. The renderer is not rebuilt, so a
		// screenshot is this blank placeholder.
		static readonly byte[] blankPng = System.Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		/// <summary>Writes a blank PNG placeholder to persistentDataPath a frame later.</summary>
		public static void CaptureScreenshot(string fileName) {
			string path = Path.Combine(persistentDataPath, fileName);
			Engine.Later(1, () => { Directory.CreateDirectory(persistentDataPath); File.WriteAllBytes(path, blankPng); });
		}
	}

	/// <summary>Key-value prefs kept in a plain-text file ("key=value" a line) in persistentDataPath.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> Read(string file) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			string path = Path.Combine(Application.persistentDataPath, file);
			if (!File.Exists(path)) return d;
			foreach (string line in File.ReadAllLines(path)) {
				int i = line.IndexOf('=');
				if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
			}
			return d;
		}
		internal static void Write(string file, string key, string value) {
			Dictionary<string, string> d = Read(file);
			d[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in d) lines.Add(kv.Key + "=" + kv.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, file), lines);
		}
		const string prefsFile = "PlayerPrefs.txt";

		/// <summary>A file's number under the key; 0 when it was never set.</summary>
		internal static int GetInt(string file, string key) {
			string v; int i;
			return Read(file).TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}
		/// <summary>A file's text under the key; "" when it was never set.</summary>
		internal static string GetString(string file, string key) {
			string v;
			return Read(file).TryGetValue(key, out v) ? v : "";
		}
		public static int GetInt(string key) { return GetInt(prefsFile, key); }
		public static string GetString(string key) { return GetString(prefsFile, key); }
		public static bool HasKey(string key) { return Read(prefsFile).ContainsKey(key); }
		public static void SetInt(string key, int value) { Write(prefsFile, key, value.ToString()); }
		public static void SetString(string key, string value) { Write(prefsFile, key, value); }
	}

	public static class Resources {
		/// <summary>Missing art: a blank placeholder texture carrying the asked name.</summary>
		public static Object Load(string path) { return new Texture2D(1, 1) { name = path }; }
		public static Object Load(string path, Type type) { return Load(path); }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug {
		/// <summary>Where the console lines go; the host prints them.</summary>
		internal static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output("Debug: " + message); }
		public static void LogError(object message) { output("Error: " + message); }
	}

	public enum KeyCode { None, Escape, Space, Return }

	/// <summary>Keys released and the horizontal drag of this frame, as the host delivers them.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static float drag;
		internal static void ReleaseKey(KeyCode k) { keysUp.Add(k); }
		internal static void Drag(float dx) { drag += dx; }
		internal static void Clear() { keysUp.Clear(); drag = 0; }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
		/// <summary>"Mouse X": the horizontal drag of this frame.</summary>
		public static float GetAxis(string axis) { return axis == "Mouse X" ? drag : 0; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
