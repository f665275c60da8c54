// Plays the engine's part for the app: builds the objects of the first level and of the main
// menu, steps frames, and sends the taps a player would, through the legal popup, the GPS popup
// and the Ships button.
using System;
using UnityEngine;

static class Program {
	static UI_Main menu;
	static GameObject shipsButton;

	/// <summary>
	/// The parent is set before the active flag. Popups and loading parts built with active false
	/// stay hidden until the code that owns them switches them on.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>The first level: the start, the loading screen and the geofence manager, which persist.</summary>
	static void BuildFirstLevel() {
		Obj("Initialization").AddComponent<Initialization>();
		LoadingScreen loading = Obj("LoadingScreen").AddComponent<LoadingScreen>();
		loading.bg = Obj("Background", loading.gameObject, false);
		loading.content = Obj("Content", loading.gameObject, false);
		loading.content.AddComponent<Animation>().AddClip("spin", 1);
		loading.progressLabel = Obj("Progress", loading.content).AddComponent<UILabel>();
		// The loader goes on the loading object, which LoadingScreen keeps across level loads.
		loading.gameObject.AddComponent<SceneLoader>();
		GameObject geofence = Obj("GeofenceUnlockManager");
		// Both managers share one object. GeofenceUnlockManager's DontDestroyOnLoad keeps it, and
		// the GeofenceManager that the unlock manager reaches through Instance, alive after the
		// menu loads.
		geofence.AddComponent<GeofenceManager>();
		geofence.AddComponent<GeofenceUnlockManager>();
	}

	/// <summary>
	/// Runs when the MainMenu level is loaded, which Initialization.Start requests.
	/// </summary>
	static void BuildMainMenu() {
		menu = Obj("MainMenu").AddComponent<UI_Main>();
		GameObject root = menu.gameObject;
		menu.popup = Obj("Popup", root, false);
		menu.popupLabel = Obj("Label", menu.popup).AddComponent<UILabel>();
		// The Close button starts hidden, so the popup first shows only OK.
		menu.popupButtons = new[] { Obj("OK", menu.popup), Obj("Close", menu.popup, false) };
		menu.legalPopup = Obj("Legal Popup", root, false);
		menu.GeofencePopup = Obj("GPS Popup", root, false);
		menu.contentContainer = Obj("Content", root).transform;
		menu.countdownContainers = new[] { Obj("Countdown", root).transform };
		menu.bgTex = Obj("Background", root).AddComponent<UITexture>();
		menu.androidBG = new Texture(2048, 1536);
		menu.settingsContainer = Obj("Settings", root, false);
		menu.settingsButton = Obj("Button - Settings", root).AddComponent<UISprite>();
		// The settings button and the buttons group start fully transparent. Their alpha is what
		// Main samples to watch the menu fade in.
		menu.settingsButton.alpha = 0;
		GameObject buttons = Obj("Buttons", root);
		buttons.AddComponent<UIWidget>().alpha = 0;
		// With fadeOnStart off, the buttons stay hidden until the menu starts the fade itself.
		buttons.AddComponent<UI_Fade>().fadeOnStart = false;
		menu.fadedObjs = new[] { buttons.GetComponent<UI_Fade>() };
		shipsButton = Obj("Button - Ships", buttons);
		shipsButton.AddComponent<UI_MenuButton>().sceneToLoad = "Ships";
	}

	static void Say(string line) { Console.WriteLine("==> " + line); }

	static int Main() {
		Host.RegisterLevel("MainMenu", BuildMainMenu);
		Host.RegisterLevel("Ships", delegate { Obj("Ships scene"); });
		Host.Build(BuildFirstLevel);
		// The menu field stays null until MainMenu has been built, so the reads below need the
		// level load that Initialization.Start asks for.
		Host.Step(2);
		Say("Level: " + Application.loadedLevelName + ", legal popup showing: " + menu.legalPopup.activeSelf);

		// SendMessage calls the handler by name on the menu's components, as the legal popup's
		// button would.
		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(2);
		Say("GPS popup showing: " + menu.GeofencePopup.activeSelf);

		menu.gameObject.SendMessage("EnableGPSTracking");
		// Four samples 0.3 s apart show the alphas rising over 1.2 s.
		for (int i = 0; i < 4; i++) {
			Host.Seconds(0.3f);
			Say("Menu fading in: buttons alpha " + menu.fadedObjs[0].GetComponent<UIWidget>().alpha.ToString("F2") + ", settings alpha " + menu.settingsButton.alpha.ToString("F2"));
		}
		Host.Seconds(0.5f);
		Say("Menu ready, settings showing: " + menu.settingsContainer.activeSelf);

		// The button's sceneToLoad is "Ships", whose registered level only creates one named
		// object.
		Host.Tap(shipsButton);
		Host.Step(5);
		Say("Level: " + Application.loadedLevelName);
		// Exit code 0 means the Ships level ended up loaded, and 1 means it did not.
		return Application.loadedLevelName == "Ships" ? 0 : 1;
	}
}
