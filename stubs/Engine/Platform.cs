// Stand-in for the engine: input, time, screen, application, player prefs and the debug log (device data under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	// Set by the start: each simulated finger follows its path, one position a frame (Began, Moved,
	// then Ended at the last); the mouse follows the first finger.
	public static class Input {
		static readonly Queue<Touch[]> frames = new Queue<Touch[]>();
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Touch[] cur = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return cur.Length; } }
		public static Touch[] touches { get { return (Touch[])cur.Clone(); } }
		public static Touch GetTouch(int index) { return cur[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		static bool Phase(int button, TouchPhase p) { return button == 0 && cur.Length > 0 && cur[0].phase == p; }
		public static bool GetMouseButtonDown(int button) { return Phase(button, TouchPhase.Began); }
		public static bool GetMouseButton(int button) { return button == 0 && cur.Length > 0 && cur[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonUp(int button) { return Phase(button, TouchPhase.Ended); }

		// A tap is a path of two frames at one point.
		public static void SimulateTouch(params Vector2[][] fingers) {
			for (int i = 0; fingers.Any(f => i < f.Length); i++) {
				List<Touch> t = new List<Touch>();
				for (int f = 0; f < fingers.Length; f++) {
					Vector2[] p = fingers[f];
					if (i >= p.Length) continue;
					TouchPhase ph = i == 0 ? TouchPhase.Began : i == p.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
					t.Add(new Touch { fingerId = f, position = p[i], deltaPosition = i > 0 ? p[i] - p[i - 1] : Vector2.zero, phase = ph });
				}
				frames.Enqueue(t.ToArray());
			}
		}
		public static void SimulateKeyDown(KeyCode k) { next.Add(k); }

		internal static void BeginFrame() {
			down.UnionWith(next);
			next.Clear();
			cur = frames.Count > 0 ? frames.Dequeue() : new Touch[0];
			if (cur.Length > 0) mousePosition = cur[0].position;
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear() { frames.Clear(); next.Clear(); down.Clear(); cur = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1, fixedDeltaTime = .02f;
		internal static void Advance(float seconds) {
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { deltaTime = time = 0; timeScale = 1; fixedDeltaTime = .02f; }
	}

	public static class Screen {
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static bool fullScreen = true;
		/// <summary>
		/// The new size applies at once here, while Unity applies a resolution change only when the
		/// current frame finishes.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application {
		/// <summary>
		/// These are fixed values in this stub: it never reports the editor and always reports
		/// Android, whatever it runs on, where Unity reports the real player.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version = "1.0";
		public static int targetFrameRate = -1;
		public static bool quitRequested;
		public static List<string> openedURLs = new List<string>();
		/// <summary>
		/// Only records and logs the URL; nothing is opened, unlike Unity, which hands the URL to
		/// the system.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Application.OpenURL: " + url); }
		/// <summary>
		/// Only sets quitRequested; unlike Unity, the program keeps running.
		/// </summary>
		public static void Quit() { quitRequested = true; }

		static string dataPath, made;
		// Device data, outside the repo; CITY_DATA_DIR overrides; tests set it.
		public static string persistentDataPath {
			get {
				if (dataPath == null) {
					string env = Environment.GetEnvironmentVariable("CITY_DATA_DIR");
					dataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "idle-city");
				}
				if (made != dataPath) Directory.CreateDirectory(made = dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
	}

	// Kept as JSON in persistentDataPath/prefs.json; every change is written at once.
	public static class PlayerPrefs {
		static Dictionary<string, object> data;
		static string file;

		static Dictionary<string, object> Prefs {
			get {
				string f = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (data == null || f != file) {
					file = f;
					data = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : null;
					data = data ?? new Dictionary<string, object>();
				}
				return data;
			}
		}
		static void Put(string key, object v) { Prefs[key] = v; Save(); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) {
			return Prefs.TryGetValue(key, out object v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}
		public static void SetInt(string key, int value) { Put(key, value); }
		public static void SetString(string key, string value) { Put(key, value); }
		public static void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(Prefs)); }
	}

	// Appends to persistentDataPath/player.log, never to the console.
	public static class Debug {
		static StreamWriter log;
		static string logPath;

		static void Write(string kind, object message) {
			lock (typeof(Debug)) {
				string p = Path.Combine(Application.persistentDataPath, "player.log");
				if (p != logPath) {
					log?.Dispose();
					log = new StreamWriter(p, true) { AutoFlush = true };
					logPath = p;
				}
				log.WriteLine(kind + message);
			}
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}
}
