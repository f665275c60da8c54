// Stand-in for the Unity engine's runtime services: time, log, saved preferences, application,
// screen and input. The device side of each (screen size, network, keys, location) is set
// through Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Kept in memory; Save writes them to a file in the data folder, read back on the next start.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] kv = line.Split('\t');
						prefs[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
					}
				return prefs;
			}
		}

		internal static void Unload() { prefs = null; }

		public static int GetInt(string key, int defaultValue = 0) {
			string v;
			int i;
			return Prefs.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "") {
			string v;
			return Prefs.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Prefs[key] = value; }

		/// <summary>
		/// Nothing else writes the file, so values that were never saved are gone once Host resets.
		/// Unity also writes them when the application quits.
		/// </summary>
		public static void Save() {
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Prefs)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return Host.isEditor; } }
		public static NetworkReachability internetReachability { get { return Host.reachability; } }
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get { return Host.dataPath; } }

		/// <summary>At the end of the frame.</summary>
		public static void LoadLevel(string name) { Scene.levelQueue.Add(new KeyValuePair<string, bool>(name, false)); }
		public static void LoadLevelAdditive(string name) { Scene.levelQueue.Add(new KeyValuePair<string, bool>(name, true)); }

		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
			Host.openedURLs.Add(url);
		}

		/// <summary>
		/// The flag is set in the editor too, where Unity ignores Quit.
		/// </summary>
		public static void Quit() {
			Debug.Log("Application.Quit");
			Host.quitCalled = true;
		}

		/// <summary>Stands in for the renderer: a blank PNG of the screen's size, in the data folder unless the path is absolute.</summary>
		public static void CaptureScreenshot(string filename) {
			string path = Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var compressed = new MemoryStream();
			using (var z = new ZLibStream(compressed, CompressionLevel.Fastest, true))
				z.Write(new byte[(Screen.width * 3 + 1) * Screen.height]);
			var header = new MemoryStream();
			foreach (int v in new[] { Screen.width, Screen.height }) header.Write(BigEndian((uint)v));
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			using (var png = File.Create(path)) {
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(png, "IHDR", header.ToArray());
				Chunk(png, "IDAT", compressed.ToArray());
				Chunk(png, "IEND", new byte[0]);
			}
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian((uint)data.Length));
			png.Write(body);
			png.Write(BigEndian(~crc));
		}

		static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen {
		static ScreenOrientation mOrientation;

		public static int width { get; internal set; }
		public static int height { get; internal set; }

		/// <summary>The device turns on the next frame: width and height swap when they don't match.</summary>
		public static ScreenOrientation orientation {
			get { return mOrientation; }
			set { mOrientation = value; }
		}

		internal static void Turn() {
			bool portrait = mOrientation == ScreenOrientation.Portrait || mOrientation == ScreenOrientation.PortraitUpsideDown;
			bool landscape = mOrientation == ScreenOrientation.LandscapeLeft || mOrientation == ScreenOrientation.LandscapeRight;
			if ((portrait && width > height) || (landscape && width < height)) {
				int w = width;
				width = height;
				height = w;
			}
		}
	}

	public enum KeyCode { None, Escape }

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo {
		internal float lat, lon;
		public float latitude { get { return lat; } }
		public float longitude { get { return lon; } }
	}

	public class LocationService {
		public bool isEnabledByUser { get; internal set; }
		public LocationInfo lastData { get; internal set; }
		public LocationServiceStatus status { get; private set; }

		/// <summary>
		/// The status goes straight to Running or Failed, where Unity passes through Initializing
		/// first.
		/// </summary>
		public void Start() { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static LocationService location { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}
