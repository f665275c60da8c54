// Host side of the engine stand-in, for the example and the tests only: plays the engine and the
// device. Builds levels, steps frames, sends taps, sets the screen, network, keys and location,
// records what the app asked of the system, and resets everything between tests.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Host {
		public static bool isEditor;
		public static NetworkReachability reachability;
		public static string dataPath;
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitCalled;

		static Host() { Reset(); }

		/// <summary>Objects made inside build are awoken together once it returns, as a loaded level's are.</summary>
		public static void Build(Action build) { Scene.Build(build); }

		/// <summary>What Application.LoadLevel(name) builds.</summary>
		public static void RegisterLevel(string name, Action build) {
			if (!Scene.levelNames.Contains(name)) Scene.levelNames.Add(name);
			Scene.levels[name] = build;
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Scene.Step(); }
		public static void Seconds(float seconds) { Step((int)Math.Ceiling(seconds / Time.deltaTime - 1e-3)); }

		/// <summary>A tap as the UI kit sends it: press, release, click.</summary>
		public static void Tap(GameObject target) {
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void SetLocation(bool enabledByUser, float latitude, float longitude) {
			Input.location.isEnabledByUser = enabledByUser;
			Input.location.lastData = new LocationInfo { lat = latitude, lon = longitude };
		}

		/// <summary>A fresh engine and device; keepSavedData keeps the data folder, as a restart would.</summary>
		public static void Reset(bool keepSavedData = false) {
			Scene.Clear();
			Time.deltaTime = 1 / 60f;
			Time.time = 0;
			Time.frameCount = 0;
			SetScreen(1280, 800);
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
			Input.keysDown.Clear();
			Input.location = new LocationService();
			UnityEngine.Random.generator = new System.Random(1);
			isEditor = false;
			reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			openedURLs.Clear();
			quitCalled = false;
			if (!keepSavedData) {
				if (dataPath != null && Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
				dataPath = Path.Combine(Path.GetTempPath(), "app-data-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(dataPath);
			}
			PlayerPrefs.Unload();
			EtceteraAndroid.Reset();
			Metrics.Reset();
			SensorHelper.Reset();
			QCARManager.Reset();
			SocialNetwork.Reset();
			NGUITools.Reset();
		}
	}
}
