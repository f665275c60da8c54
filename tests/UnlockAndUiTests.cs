/*
 * Checks unlock bookkeeping and the UI that reads it: ships granting bonus unlocks, scanning a
 * target to unlock a key, the new-item stars, the unlocks screen and its scene jumps, explore and
 * link buttons, the map zoom presets, layout fitting, small UI animations, popups and inventory
 * equipping. Each test builds its objects through Host.Build and then advances frames or seconds
 * before asserting. The fields are shared between a builder helper and the test that calls it, so
 * the helper must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Ship = ShipController.MOSShip;

public class UnlockAndUiTests : AppTest {
	ImageTargetBehaviour target;
	GameObject popup, camera;
	POPUnlock scan;
	UI_WebViewManager web;
	UI_ExploreButtons gallery, scout;
	VotingMap map;
	UI_ZoomPresets presets;

	/// <summary>
	/// Before each ship is unlocked, the two bonus unlocks must be on only once three real ships
	/// are counted; None does not count and is never reported as unlocked. Each bonus logs its
	/// event once, and the saved keys survive a reset that keeps saved data. With every ship
	/// unlocked n ends at 7, which the reload also reports.
	/// </summary>
	[Fact]
	public void ThreeShipsUnlockBlackZeroInvadesAndTheScoutShipInteriorOnce() {
		int n = 0;
		foreach (Ship s in Enum.GetValues(typeof(Ship))) {
			Assert.Equal(n >= 3, Unlocks.ScoutShipInterior);
			Assert.Equal(n >= 3, Unlocks.BlackZeroInvades);
			Unlocks.SetShipUnlocked(s, true);
			n += s == Ship.None ? 0 : 1;
			Assert.Equal(n, Unlocks.NumberOfShipsUnlocked());
		}
		Assert.False(Unlocks.ShipIsUnlocked(Ship.None));
		Assert.Equal(new[] { "Unlock_BlackZeroInvades", "Unlock_ScoutShipInterior" }, Metrics.events);

		Host.Reset(keepSavedData: true);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlocksScoutShipInterior"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlocksShips_ZodAttack"));
		Assert.Equal(7, Unlocks.NumberOfShipsUnlocked());
	}

	/// <summary>
	/// The watched target is listed second, behind another one, so the scan reacts to a target
	/// anywhere in its list; the extra step lets the scanner start before the status changes.
	/// </summary>
	void BuildScan() {
		Host.Build(delegate {
			target = Make<ImageTargetBehaviour>("Target");
			popup = Obj("Unlock Popup", null, false);
			scan = Make<POPUnlock>("POPUnlock");
			scan.PlayerPrefsKey = "PhotoFilters";
			scan.targets = new[] { Make<ImageTargetBehaviour>("Other"), target };
			scan.popupRoot = popup;
		});
		Host.Step();
	}

	/// <summary>
	/// The star starts hidden, so a visible star after a step comes from the item's own check.
	/// </summary>
	static UI_StarNewItem Star(UI_StarNewItem.Feature feature, GameObject menu) {
		UI_StarNewItem item = Make<UI_StarNewItem>(feature.ToString(), menu);
		item.star = Obj("Star", item.gameObject, false);
		item.featureName = feature;
		return item;
	}

	[Fact]
	public void ScanningATargetUnlocksItsKeyAndStarsTheNewItemsUntilPressed() {
		BuildScan();
		// Detection alone does not unlock; tracking does, and three frames later the popup shows,
		// the scanner has removed itself (Unity == null) and one event is logged.
		target.SetStatus(TrackableBehaviour.Status.DETECTED);
		Host.Step();
		Assert.False(popup.activeSelf);
		target.SetStatus(TrackableBehaviour.Status.TRACKED);
		Host.Step(3);
		Assert.True(popup.activeSelf);
		Assert.True(scan == null);
		Assert.Equal(new[] { "POP_unlock_event" }, Metrics.events);

		UI_StarNewItem crest = null, filter = null;
		GameObject menu = null;
		Host.Build(delegate {
			crest = Star(UI_StarNewItem.Feature.CREST_BURN, menu = Obj("Menu"));
			filter = Star(UI_StarNewItem.Feature.PHOTO_FILTER, menu);
		});
		Host.Step();
		Assert.True(crest.star.activeSelf && filter.star.activeSelf);
		Host.Tap(filter.gameObject);
		// Pressing an item clears its still-new key to 0; the menu is then toggled off and on
		// before the star states are checked.
		Assert.Equal(0, PlayerPrefs.GetInt("PhotoFilterStillNew"));
		menu.SetActive(false);
		menu.SetActive(true);
		Assert.True(crest.star.activeSelf && !filter.star.activeSelf);
	}

	/// <summary>
	/// With the key already set, tracking neither shows the popup nor logs an event.
	/// </summary>
	[Fact]
	public void AnUnlockAlreadyEarnedIsNotScannedAgain() {
		Unlocks.PhotoFilters = true;
		BuildScan();
		target.SetStatus(TrackableBehaviour.Status.TRACKED);
		Host.Step(2);
		Assert.False(popup.activeSelf);
		Assert.Empty(Metrics.events);
	}

	/// <summary>
	/// Sets the label's fields by name; the scene shortcut is the key plus "Scene", which is the
	/// level name the unlocks-screen test expects to load.
	/// </summary>
	static MonoBehaviour Label<T>(string key) where T : MonoBehaviour {
		T label = Make<T>(key);
		Set(label, "PlayerPrefKey", key);
		Set(label, "SceneShortcut", key + "Scene");
		Set(label, "label", Make<UILabel>("Text", label.gameObject));
		Set(label, "background", Make<UISprite>("Background", label.gameObject));
		return label;
	}

	static void AssertLabel(MonoBehaviour label, string text, Color color) {
		Assert.Equal(text, Get<UILabel>(label, "label").text);
		Assert.Equal(color, Get<UISprite>(label, "background").color);
	}

	/// <summary>
	/// An unlocked key reads "USE NOW" on white, a locked one "UNLOCK" on red and a locked ship
	/// "ACCESS" on red. Selecting a label hides the list and header panels and Back brings them
	/// back. Re-enabling a label refreshes its text after its key changes, and selecting an
	/// unlocked label loads its shortcut scene within five frames.
	/// </summary>
	[Fact]
	public void TheUnlocksScreenLabelsEachKeyAndAnUnlockedOneJumpsToItsScene() {
		Unlocks.PhotoFilters = true;
		UI_MenuButton.disabledButtons = false;
		GameObject screen = null, list = null, header = null;
		MonoBehaviour filters = null, interior = null, scarab = null;
		Host.Build(delegate {
			MakeLoadingScreen();
			POPUnlockManager manager = Make<POPUnlockManager>("Manager");
			screen = manager.gameObject;
			manager.panelsToHide = new[] { Make<UIPanel>("List"), Make<UIPanel>("Header") };
			list = manager.panelsToHide[0].gameObject;
			header = manager.panelsToHide[1].gameObject;
			manager._backButton = Make<UI_MenuButton>("Back");
			manager._backButton.sceneToLoad = "MainMenu";
			filters = Label<UI_UnlockLabel>("PhotoFilters");
			interior = Label<UI_UnlockLabel>("ScoutShipInterior");
			scarab = Label<UI_UnlockLabelShips>("Ships_Scarab");
		});
		Host.Step();
		AssertLabel(filters, "USE NOW", Color.white);
		AssertLabel(interior, "UNLOCK", Color.red);
		AssertLabel(scarab, "ACCESS", Color.red);
		Assert.True(interior.gameObject.activeSelf);

		screen.SendMessage("ToggleBackgrounds", interior.gameObject);
		Assert.False(list.activeSelf || header.activeSelf);
		interior.gameObject.SetActive(false);
		Unlocks.ScoutShipInterior = true;
		interior.gameObject.SetActive(true);
		AssertLabel(interior, "USE NOW", Color.white);
		screen.SendMessage("BackButtonPress");
		Assert.True(list.activeSelf && header.activeSelf);

		screen.SendMessage("ToggleBackgrounds", filters.gameObject);
		Host.Step(5);
		Assert.Equal("PhotoFiltersScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Each explore button sits on a checkbox and shares the same web view, scout camera and scout
	/// popup.
	/// </summary>
	UI_ExploreButtons Explore(string name) {
		UI_ExploreButtons button = Make<UICheckbox>(name).gameObject.AddComponent<UI_ExploreButtons>();
		button.URL = "http://gallery.example";
		button.webView = web;
		Set(button, "ScoutShipCamera", camera);
		Set(button, "ScoutShipPopup", popup);
		return button;
	}

	/// <summary>
	/// While the loading background is up the URL is held back and the spinner shows; once it is
	/// hidden, the URL opens within three frames and the metric is logged once. The scout button
	/// then shows the camera when unlocked, or else the popup or the spinner.
	/// </summary>
	[Theory]
	[InlineData("Button - Gallery", "explore_gallery_event", false)]
	[InlineData("Button - Video", "explore_video-event", true)]
	public void ExploreOpensTheUrlOnceLoadedAndTheScoutShipByUnlock(string name, string metric, bool unlocked) {
		Unlocks.ScoutShipInterior = unlocked;
		Host.Build(delegate {
			MakeLoadingScreen().bg.SetActive(true);
			web = Make<UI_WebViewManager>("WebView");
			camera = Obj("ScoutShip Camera");
			popup = Obj("ScoutShip Popup");
			gallery = Explore(name);
			scout = Explore("Button - ScoutShip");
		});
		GameObject spinner = LoadingScreen.Instance.content;
		Host.Tap(gallery.gameObject);
		Host.Step(3);
		Assert.Empty(Host.openedURLs);
		Assert.True(spinner.activeSelf);
		Assert.False(camera.activeSelf || popup.activeSelf);
		LoadingScreen.Instance.bg.SetActive(false);
		Host.Step(3);
		Assert.Equal(new[] { gallery.URL }, Host.openedURLs);
		Assert.Equal(new[] { metric }, Metrics.events);

		Host.Tap(scout.gameObject);
		Assert.Equal(unlocked, camera.activeSelf);
		Assert.NotEqual(unlocked, popup.activeSelf || spinner.activeSelf);
		Assert.Equal("about:blank", PlayerPrefs.GetString("MOSWebViewURLKey"));
	}

	/// <summary>
	/// With openInSafari the URL goes to the browser and the web view URL stays null; otherwise the
	/// web view gets the URL and the browser is not used.
	/// </summary>
	[Theory]
	[InlineData(true, "1 - Comic", "comic_redeem_event")]
	[InlineData(false, "2 - Gear", "gear_link_event")]
	public void LinkButtonsOpenTheBrowserOrTheWebView(bool browser, string parent, string metric) {
		UI_ButtonOpenURL button = null;
		Host.Build(delegate {
			button = Make<UI_ButtonOpenURL>("Button", Obj(parent));
			button.URL = "http://link.example";
			button.openInSafari = browser;
		});
		Host.Tap(button.gameObject);
		Assert.Equal(browser ? 1 : 0, Host.openedURLs.Count);
		Assert.Equal(browser ? null : button.URL, EtceteraAndroid.webViewURL);
		Assert.Equal(new[] { metric }, Metrics.events);
	}

	/// <summary>
	/// The device location is latitude 45.5 and longitude -73.5, which CenterWGS84 later reports as
	/// longitude first.
	/// </summary>
	void BuildMap(bool gps) {
		Host.SetLocation(gps, 45.5f, -73.5f);
		Host.Build(delegate {
			map = Make<VotingMap>("Map");
			map.map = map.gameObject.AddComponent<Map>();
			map.gpsPopup = Make<GPSPopup>("GPS Popup");
			presets = Make<UICheckbox>("Zoom").gameObject.AddComponent<UI_ZoomPresets>();
			presets.vmap = map;
		});
	}

	/// <summary>
	/// The first tap shows the whole country at zoom 3, centred on the Canada or non-Canada
	/// coordinates; the second tap, after three frames, zooms to 15 on the device location.
	/// </summary>
	[Theory]
	[InlineData(false, -98.217773, 38.582526)]
	[InlineData(true, -95.097656, 60.413852)]
	public void NationViewCentresOnTheCountryLocationViewOnTheDevice(bool canada, double lon, double lat) {
		Initialization.IsCanadaBuild = canada;
		BuildMap(true);
		Host.Step(2);
		Host.Tap(presets.gameObject);
		Assert.Equal(new[] { lon, lat }, map.map.CenterWGS84);
		Assert.Equal(3f, map.map.CurrentZoom);
		Host.Tap(presets.gameObject);
		Host.Step(3);
		Assert.Equal(15f, map.map.CurrentZoom);
		Assert.Equal(new[] { -73.5, 45.5 }, map.map.CenterWGS84);
	}

	/// <summary>
	/// With the location service off, the presets stay visible while the GPS popup is hidden and
	/// hide within two frames once it shows.
	/// </summary>
	[Fact]
	public void ZoomPresetsWaitForTheLocationServiceAndHideWhenItIsOff() {
		BuildMap(false);
		map.gpsPopup.gameObject.SetActive(false);
		Host.Step(3);
		Assert.True(presets.gameObject.activeSelf);
		map.gpsPopup.gameObject.SetActive(true);
		Host.Step(2);
		Assert.False(presets.gameObject.activeSelf);
	}

	/// <summary>
	/// Each row gives screen size and expected results: 540x1600 gives a bar height of 80, an item
	/// width of 405 and a frame scale of 25, while 600x1500 keeps the common height of 40, an item
	/// width of 600 and a scale of 1. The second item's scale is one less than the width and its x
	/// position one more, e.g. 404 and 406, and its collider extents are half the item size, e.g.
	/// (202.5, 40, 1).
	/// </summary>
	[Theory]
	[InlineData(540, 1600, 80, 405, 25)]
	[InlineData(600, 1500, 40, 600, 1)]
	public void ToolbarAndPhotoFramesFitTheScreen(int width, int height, float barHeight, float itemWidth, float framesScale) {
		Host.SetScreen(width, height);
		Screen.orientation = ScreenOrientation.Portrait;
		UI_FitToolbar bar = null;
		Transform frames = null;
		Host.Build(delegate {
			bar = Make<UI_FitToolbar>("Toolbar");
			bar.commonHeight = 40;
			bar.toolBarWidthScale = 2;
			bar.itemSizes = new[] { 0.5f, 0.5f };
			bar.toolbarBG = Make<UISprite>("Background", bar.gameObject);
			bar.toolbarItems = new UIWidget[] { Make<UISprite>("Bg", Obj("Camera", bar.gameObject)), Make<UISprite>("Bg", Obj("Share", bar.gameObject)) };
			frames = Make<UI_PhotoFramesButtonResize>("Frames").transform;
		});
		Host.Step();
		Transform share = bar.toolbarItems[1].transform;
		Assert.Equal(new Vector3(itemWidth - 1, barHeight, 1), share.localScale);
		Assert.Equal(new Vector3(itemWidth + 1, 0, 0.05f), share.localPosition);
		Assert.Equal(new Vector3(itemWidth / 2, barHeight / 2, 1), share.parent.GetComponent<BoxCollider>().extents);
		Assert.Equal(Vector3.one * framesScale, frames.localScale);
	}

	/// <summary>
	/// Half a second in, the fade is near half alpha and it is fully opaque 1.1 seconds in; the
	/// toggle reports false and then true and swaps which label is visible. Each SwitchArrowIcon
	/// call swaps the arrows and turns the listed colliders off or back on.
	/// </summary>
	[Fact]
	public void FadeToggleLabelAndArrowButtonsAnimateTheirParts() {
		UIWidget fade = null;
		UI_ToggleLabel toggle = null;
		GameObject arrow = null, down = null, up = null;
		BoxCollider box = null;
		var states = new List<bool>();
		Host.Build(delegate {
			fade = Make<UI_Fade>("Buttons").gameObject.AddComponent<UIWidget>();
			toggle = Make<UI_ToggleLabel>("Toggle");
			toggle.defaultLabel = Make<UILabel>("Off", toggle.gameObject);
			toggle.toggledLabel = Make<UILabel>("On", toggle.gameObject);
			toggle.onStateChange = states.Add;
			ArrowButton button = Make<ArrowButton>("Arrow");
			arrow = button.gameObject;
			Set(button, "downArrowIcon", down = Obj("Down", arrow));
			Set(button, "upArrowIcon", up = Obj("Up", arrow, false));
			Set(button, "collidersToToggle", new[] { box = Obj("Item").AddComponent<BoxCollider>() });
		});
		Host.Seconds(0.5f);
		Assert.InRange(fade.alpha, 0.4f, 0.6f);
		Host.Tap(toggle.gameObject);
		Host.Seconds(0.6f);
		Assert.Equal(1f, fade.alpha);
		Assert.Equal(new[] { false, true }, states);
		Assert.Equal(0f, toggle.defaultLabel.alpha);
		Assert.Equal(1f, toggle.toggledLabel.alpha);

		arrow.SendMessage("SwitchArrowIcon");
		Assert.True(up.activeSelf);
		Assert.False(down.activeSelf || box.enabled);
		arrow.SendMessage("SwitchArrowIcon");
		Assert.True(down.activeSelf && box.enabled);
	}

	/// <summary>
	/// In the Interact level the popup's portrait parent is scaled to 0.65 and in Ships it stays at
	/// 1; the dated item is shown for a past date and hidden for a future one. Dismissing clears
	/// the global popup flag and hides the popup.
	/// </summary>
	[Theory]
	[InlineData("Interact", 0.65f, 2013, true)]
	[InlineData("Ships", 1f, 2099, false)]
	public void PopupsShrinkInInteractAndDismissDatedItemsWait(string level, float scale, int year, bool shown) {
		GameObject box = null, dated = null;
		Host.RegisterLevel(level, delegate {
			box = Obj("Popup", Obj("Portrait"));
			box.AddComponent<UI_PopupController>().portraitParent = box.transform.parent;
			UI_HideUntilDate date = (dated = Obj("Countdown")).AddComponent<UI_HideUntilDate>();
			date.day = date.month = 1;
			date.year = year;
		});
		Application.LoadLevel(level);
		Host.Step(2);
		Assert.Equal(new Vector3(scale, scale, 1), box.transform.parent.localScale);
		Assert.Equal(shown, dated.activeSelf);
		UI_Main.popupActive = true;
		box.SendMessage("DismissPopup");
		Assert.False(UI_Main.popupActive || box.activeSelf);
	}

	[Fact]
	public void EquipItemsPutsOnKnownItemsOnceAndARandomOneOnClick() {
		InvDatabase db = null;
		EquipItems equip = null;
		Host.Build(delegate {
			db = Make<InvDatabase>("Database");
			for (int i = 0; i < 3; i++) db.items.Add(new InvBaseItem { id = i });
			equip = Make<EquipItems>("Hero");
			// Id 99 has no item in the three-item database, so only items 2 and 0 are equipped, in
			// that order, and the EquipItems component removes itself.
			equip.itemIDs = new[] { 2, 99, 0 };
		});
		Host.Step(2);
		InvEquipment worn = equip.gameObject.GetComponent<InvEquipment>();
		Assert.True(equip == null);
		Assert.Equal(new[] { db.items[2], db.items[0] }, worn.equippedItems.ConvertAll(g => g.baseItem));

		// One click adds a third equipped item, which must be one of the database items.
		Make<EquipRandomItem>("Button").equipment = worn;
		Host.Tap(GameObject.Find("Button"));
		Assert.Equal(3, worn.equippedItems.Count);
		Assert.Contains(worn.equippedItems[2].baseItem, db.items);
	}
}
