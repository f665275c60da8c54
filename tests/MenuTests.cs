/*
 * Tests for the main menu's startup prompts, the menu buttons' choice and loading of scenes, the
 * back key, scene streaming, the side menu and the geofence and GPS controls. Start registers
 * BuildMenu as the MainMenu level, builds the first level's Initialization and loading screen, and
 * steps twice, after which MainMenu is the loaded level. Button instead builds a loading screen,
 * registers a level holding one button, loads it and turns buttons back on, since AppTest starts
 * every test with them disabled. Prompt answers and unlocks live in PlayerPrefs and Unlocks, which
 * later steps and the second Start read back.
 */
using UnityEngine;
using Xunit;

public class MenuTests : AppTest {
	UI_Main menu;
	UI_MenuButton shipsButton;

	void BuildMenu() {
		menu = Make<UI_Main>("MainMenu");
		GameObject root = menu.gameObject;
		menu.popup = Obj("Popup", root, false);
		menu.popupLabel = Make<UILabel>("Label", menu.popup);
		// OK starts shown and Close hidden under the popup.
		menu.popupButtons = new[] { Obj("OK", menu.popup), Obj("Close", menu.popup, false) };
		menu.legalPopup = Obj("Legal Popup", root, false);
		menu.GeofencePopup = Obj("GPS Popup", root, false);
		menu.contentContainer = Obj("Content", root).transform;
		menu.countdownContainers = new[] { Obj("Countdown", root).transform };
		menu.bgTex = Make<UITexture>("Background", root);
		// Its 2048 by 1600 size matches the menu scale of 1024, 800 asserted at start, half of
		// each side.
		menu.androidBG = new Texture(2048, 1600);
		menu.settingsContainer = Obj("Settings", root, false);
		menu.settingsButton = Make<UISprite>("Button - Settings", root);
		UI_Fade fade = Make<UI_Fade>("Buttons", root);
		fade.fadeOnStart = false;
		// The faded buttons start fully transparent and do not fade on their own, so the menu only
		// fades in once the prompts are answered.
		fade.gameObject.AddComponent<UIWidget>().alpha = 0;
		menu.fadedObjs = new[] { fade };
		shipsButton = Make<UI_MenuButton>("Button - Ships", fade.gameObject);
		shipsButton.sceneToLoad = "Ships";
	}

	void Start() {
		Host.RegisterLevel("MainMenu", BuildMenu);
		Host.Build(delegate {
			Make<Initialization>("Initialization");
			MakeLoadingScreen();
		});
		// Two steps are needed before MainMenu is the loaded level.
		Host.Step(2);
	}

	[Fact]
	public void StartShowsLegalThenGpsPopupThenFadesTheMenuIn() {
		Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(menu.legalPopup.activeSelf);
		Assert.StartsWith("Rate ", EtceteraAndroid.reviewTitle);
		Assert.Equal(new Vector3(1024, 800, 1), menu.transform.localScale);

		// While the legal popup is pending a menu button tap loads nothing.
		Host.Tap(shipsButton.gameObject);
		Host.Step(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// Agreeing saves the answer and, 1.6 seconds on, shows the GPS prompt.
		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(1.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("AgreedToLegal"));
		Assert.True(menu.GeofencePopup.activeSelf);

		// Half a second after enabling GPS the settings button is mid-fade; a second later the
		// buttons are fully shown and the choice is saved and logged.
		menu.gameObject.SendMessage("EnableGPSTracking");
		Host.Seconds(0.5f);
		Assert.InRange(menu.settingsButton.alpha, 0.3f, 0.7f);
		Host.Seconds(1);
		Assert.Equal(1f, menu.fadedObjs[0].GetComponent<UIWidget>().alpha);
		Assert.True(menu.settingsContainer.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GPSTracking"));
		Assert.Contains("GPS_enabled_event", Metrics.events);

		Host.Tap(shipsButton.gameObject);
		Host.Step(5);
		Assert.Equal("Ships", Application.loadedLevelName);
	}

	[Fact]
	public void PromptsAnsweredOnceAreNotShownOnTheNextStart() {
		Start();
		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(1.6f);
		menu.gameObject.SendMessage("DisableGPSTracking");
		Assert.Equal(0, PlayerPrefs.GetInt("GPSTracking"));

		// Saved prefs are kept, so the second start skips both prompts and shows settings within 3
		// seconds.
		Host.Reset(keepSavedData: true);
		Start();
		Host.Seconds(3);
		Assert.False(menu.legalPopup.activeSelf);
		Assert.False(menu.GeofencePopup.activeSelf);
		Assert.True(menu.settingsContainer.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WithoutAConnectionOrAManagerTheGpsPromptIsSkipped(bool online) {
		// Offline the prompt is skipped; online it is skipped because the geofence manager is
		// deactivated below.
		if (!online) Host.reachability = NetworkReachability.NotReachable;
		Start();
		if (online) GameObject.Find("GeofenceUnlockManager").SetActive(false);
		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(2.6f);
		Assert.False(menu.GeofencePopup.activeSelf);
		Assert.True(menu.settingsContainer.activeSelf);
	}

	void ReadyMenu() {
		// Pre-answers both prompts so the menu is ready after 3 seconds.
		PlayerPrefs.SetInt("AgreedToLegal", 1);
		PlayerPrefs.SetInt("DidDismissGeofencePopup", 1);
		Start();
		Host.Seconds(3);
	}

	[Fact]
	public void ScoutShipButtonShowsWhyUntilUnlockedThenLoadsExplore() {
		ReadyMenu();
		// Tapping the menu with the scout ship still locked opens the popup with the unlock hint.
		Host.Tap(menu.gameObject);
		Assert.True(menu.popup.activeSelf);
		Assert.StartsWith("Visit Jalvavia and use GPS validation", menu.popupLabel.text);
		// Closing the popup by hand leaves it blocked; only the DismissedPopup message lets the
		// next tap act again.
		menu.popup.SetActive(false);
		Host.Tap(menu.gameObject);
		Assert.False(menu.popup.activeSelf);

		menu.gameObject.SendMessage("DismissedPopup");
		// Once the scout ship interior is unlocked the same tap loads Explore.
		Unlocks.ScoutShipInterior = true;
		Host.Tap(menu.gameObject);
		Host.Step(5);
		Assert.Equal("Explore", Application.loadedLevelName);
	}

	/// <summary>A menu button in the level named from, loaded with the loading screen kept from the first level.</summary>
	UI_MenuButton Button(string scene, string from = "MainMenu") {
		UI_MenuButton button = null;
		Host.Build(delegate { MakeLoadingScreen(); });
		Host.RegisterLevel(from, delegate {
			button = Make<UI_MenuButton>("Button");
			button.sceneToLoad = scene;
			button.internetPopup = Obj("Internet Popup", null, false);
		});
		// Loads the registered level and steps twice so the button's level is active.
		Application.LoadLevel(from);
		// Turned back on because AppTest disables menu buttons at start.
		UI_MenuButton.disabledButtons = false;
		Host.Step(2);
		return button;
	}

	[Fact]
	public void MenuButtonTurnsTheScreenAndLoadsItsSceneBehindTheLoadingScreen() {
		// Starts in portrait, 800 by 1280, to show the load turning the screen to landscape.
		Host.SetScreen(800, 1280);
		UI_MenuButton button = Button("Ships");
		button.shipToLoad = ShipController.MOSShip.ScoutShip;
		Host.Tap(button.gameObject);
		// The loading screen background shows during the load and hides once Ships is loaded; the
		// chosen ship is saved by name as ActiveShip.
		Assert.True(LoadingScreen.Instance.bg.activeSelf);
		Host.Step(4);
		Assert.Equal("Ships", Application.loadedLevelName);
		Assert.True(Screen.width > Screen.height);
		Assert.Equal("ScoutShip", PlayerPrefs.GetString("ActiveShip"));
		Assert.Contains("Ships_launched_event", Metrics.events);
		Assert.False(LoadingScreen.Instance.bg.activeSelf);
	}

	[Theory]
	[InlineData("Interact", true, 0, "MainMenu", "Interact_CANADA")]
	[InlineData("Ships", true, 0, "MainMenu", "Ships_CANADA")]
	[InlineData("Unlock", true, 0, "MainMenu", "Unlock_CANADA")]
	[InlineData("BlackZero", false, 2, "MainMenu", "Ships")]
	[InlineData("BlackZero", false, 3, "MainMenu", "BlackZero")]
	[InlineData("BlackZero", false, 2, "Ships", "Ships")]
	public void MenuButtonPicksTheScene(string scene, bool canada, int ships, string from, string expected) {
		// Unlocks ships 1 up to the count, so BlackZero is reached only with three; with two it
		// falls back to Ships, and a Canada build loads the _CANADA variant of a scene.
		Initialization.IsCanadaBuild = canada;
		for (int i = 1; i <= ships; i++) Unlocks.SetShipUnlocked((ShipController.MOSShip)i, true);
		UI_MenuButton button = Button(scene, from);
		Host.Tap(button.gameObject);
		Host.Step(5);
		Assert.Equal(expected, Application.loadedLevelName);
		// Only Interact scenes end in portrait.
		Assert.Equal(expected.StartsWith("Interact"), Screen.height > Screen.width);
	}

	[Fact]
	public void ExploreNeedsAConnectionAndTheGearButtonOpensTheShop() {
		Host.reachability = NetworkReachability.NotReachable;
		UI_MenuButton button = Button("Explore");
		Host.Tap(button.gameObject);
		Host.Step(5);
		// Without a connection Explore shows the internet popup and stays on MainMenu.
		Assert.True(button.internetPopup.activeSelf);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		button.sceneToLoad = "Gear";
		// The gear button opens one web page and loads no scene.
		button.jalvavia_gear = true;
		Host.Tap(button.gameObject);
		Host.Step(5);
		Assert.Equal(new[] { "http://retailer.example/manofsteel" }, Host.openedURLs);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyReturnsToTheMainMenuOrQuitsThere() {
		Host.Build(delegate { MakeLoadingScreen().gameObject.AddComponent<AndroidButtonHandler>(); });
		Application.LoadLevel("Interact");
		Host.SetScreen(800, 1280);
		Host.Step();
		// Back from Interact returns to MainMenu in landscape; back on MainMenu quits.
		Host.PressKey(KeyCode.Escape);
		Host.Step(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Screen.width > Screen.height);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.quitCalled);
	}

	[Fact]
	public void StreamingCachesEachSceneShowsProgressThenLoads() {
		string content = System.IO.Path.Combine(Application.persistentDataPath, "content");
		System.IO.Directory.CreateDirectory(content);
		// Writes an empty bundle file per scene into the content folder the loader reads from.
		foreach (string scene in new[] { "Interact", "Interact_MOS1" })
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(content, scene + ".unity3d"), new byte[0]);
		UI_MenuButton button = Button("Interact");
		SceneLoader.Instance.contentLocation = content;
		button.scenesToStream = new[] { "Interact", "Interact_MOS1" };
		UI_Main.popupActive = true;

		// Streaming clears the shared popup flag and counts scenes on the progress label, "1/2"
		// then "2/2", before loading the first scene.
		button.gameObject.SendMessage("StreamWithLoadingScreen");
		Assert.False(UI_Main.popupActive);
		Host.Step();
		Assert.Equal("1/2", LoadingScreen.Instance.progressLabel.text);
		Host.Step(4);
		Assert.Equal("2/2", LoadingScreen.Instance.progressLabel.text);
		Assert.Equal("Interact", Application.loadedLevelName);
		// Finishing saves DownloadedContent and leaves a copy of each scene in SceneCache.
		Assert.Equal(1, PlayerPrefs.GetInt("DownloadedContent"));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "SceneCache", "Interact_MOS1.unity3d")));
	}

	[Fact]
	public void SideMenuSlidesInAndOutAndOpensOneSectionAtATime() {
		UI_SideMenu side = null;
		UI_SideMenuTrigger trigger = null;
		UI_SettingsButton about = null;
		Host.Build(delegate {
			BuildMenu();
			side = Make<UI_SideMenu>("Side Menu", menu.gameObject);
			side.show_value = -400;
			side.mainMenuUI = menu;
			side.commandKey = Obj("Command Key");
			side.extensions = new[] { Make<UI_SideMenuExt>("Extension") };
			side.settingsButtons = new[] { Obj("Button - About").transform, Obj("Button - Legal").transform, Obj("Button - Settings").transform };
			side.settingsContents = new[] { Obj("About"), Obj("Legal"), Obj("Settings") };
			side.trackerLink = Make<UI_ButtonOpenURL>("Tracker");
			about = Make<UI_SettingsButton>("Button - About", side.gameObject);
			about.sm = side;
			trigger = Make<UI_SideMenuTrigger>("Trigger");
			trigger.extensions = new[] { Make<UI_SideMenuExt>("Trigger Extension") };
		});
		Host.Step();
		Assert.Equal("http://cdn.partner.example/superman-tracker-redirect.html", side.trackerLink.URL);

		// Opening slides the menu and its extension to -520, hides the command key, fades the menu
		// buttons out and shows the last section.
		Host.Tap(side.gameObject);
		Host.Step(20);
		Assert.Equal(-520f, side.transform.localPosition.x, 3);
		Assert.Equal(-520f, side.extensions[0].transform.localPosition.x, 3);
		Assert.False(side.commandKey.activeSelf);
		Assert.Equal(0f, menu.fadedObjs[0].GetComponent<UIWidget>().alpha);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(side.settingsContents, c => c.activeSelf));

		// The About button shows its own section and hides the others.
		Host.Tap(about.gameObject);
		Host.Seconds(0.3f);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(side.settingsContents, c => c.activeSelf));

		// Closing slides back to 0, shows the command key and fades the buttons back in.
		Host.Tap(side.gameObject);
		Host.Step(20);
		Assert.Equal(0f, side.transform.localPosition.x, 3);
		Assert.True(side.commandKey.activeSelf);
		Assert.Equal(1f, menu.fadedObjs[0].GetComponent<UIWidget>().alpha);

		for (int press = 0; press < 3; press++) {
			Host.Tap(trigger.gameObject);
			Host.Step(20);
			// The trigger alternates its extension between -700 and 0: presses 0 and 2 open, press
			// 1 closes.
			Assert.Equal(press % 2 == 0 ? -700f : 0f, trigger.extensions[0].transform.localPosition.x, 3);
		}
	}

	[Fact]
	public void GeofenceActivationUnlocksTheScoutShipInsideTheRegion() {
		UI_MenuGeofenceActivation activation = null;
		// The device starts one degree of latitude south of the region centre set below, outside
		// the region.
		Host.SetLocation(true, 40, -100);
		Host.Build(delegate {
			MakeLoadingScreen();
			GeofenceUnlockManager manager = GameObject.Find("GeofenceUnlockManager").GetComponent<GeofenceUnlockManager>();
			manager.latitude = 41;
			manager.longitude = -100;
			activation = Make<UI_MenuGeofenceActivation>("GPS Popup");
			activation.root = activation.gameObject;
		});
		Host.Step();
		activation.gameObject.SendMessage("ActivateGeofencing");
		// Activating hides the popup and starts monitoring, but no unlock happens from outside.
		Assert.False(activation.gameObject.activeSelf);
		Assert.True(GeofenceManager.Instance.isMonitoring);
		Host.Step();
		Assert.False(Unlocks.ScoutShipInterior);

		// A position 0.003 degrees from the centre is inside the region, so the scout ship
		// interior unlocks.
		Host.SetLocation(true, 41.003f, -100);
		Host.Step();
		Assert.True(Unlocks.getUnlock("ScoutShipInterior"));
	}

	[Fact]
	public void GpsToggleStartedOffSlidesOnOfferingThePopupThenOffStoppingTheSearch() {
		UI_GPSToggle toggle = null;
		Host.SetLocation(true, 0, 0);
		Host.Build(delegate {
			MakeLoadingScreen();
			toggle = Make<UI_GPSToggle>("GPS Toggle");
			toggle.popup = Obj("GPS Popup", null, false);
			toggle.labels = new UIWidget[] { Make<UILabel>("On"), Make<UILabel>("Off") };
		});
		Host.Step(10);
		Assert.False(GeofenceManager.Instance.isMonitoring);
		// The toggle starts off: at x 46 with the On label hidden, and no monitoring.
		Assert.Equal(46f, toggle.transform.localPosition.x, 3);
		Assert.Equal(0f, toggle.labels[0].alpha);

		// Switching on moves it to -2, hides the Off label and opens the GPS popup.
		Host.Tap(toggle.gameObject);
		Host.Step(10);
		Assert.Equal(-2f, toggle.transform.localPosition.x, 3);
		Assert.Equal(0f, toggle.labels[1].alpha);
		Assert.True(toggle.popup.activeSelf);

		// With a search running and GPSTracking saved, switching off stops monitoring and saves 0.
		GameObject.Find("GeofenceUnlockManager").SendMessage("StartGeofenceSearch");
		PlayerPrefs.SetInt("GPSTracking", 1);
		Host.Tap(toggle.gameObject);
		Host.Step(10);
		Assert.Equal(46f, toggle.transform.localPosition.x, 3);
		Assert.False(GeofenceManager.Instance.isMonitoring);
		Assert.Equal(0, PlayerPrefs.GetInt("GPSTracking"));
	}
}
