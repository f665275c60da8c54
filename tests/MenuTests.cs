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
		menu.popupButtons = new[] { Obj("OK", menu.popup), Obj("Close", menu.popup, false) };
		menu.legalPopup = Obj("Legal Popup", root, false);
		menu.GeofencePopup = Obj("GPS Popup", root, false);
		menu.contentContainer = Obj("Content", root).transform;
		menu.countdownContainers = new[] { Obj("Countdown", root).transform };
		menu.bgTex = Make<UITexture>("Background", root);
		menu.androidBG = new Texture(2048, 1600);
		menu.settingsContainer = Obj("Settings", root, false);
		menu.settingsButton = Make<UISprite>("Button - Settings", root);
		UI_Fade fade = Make<UI_Fade>("Buttons", root);
		fade.fadeOnStart = false;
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
		Host.Step(2);
	}

	[Fact]
	public void StartShowsLegalThenGpsPopupThenFadesTheMenuIn() {
		Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(menu.legalPopup.activeSelf);
		Assert.Equal("Rate Man of Steel", EtceteraAndroid.reviewTitle);
		Assert.Equal(new Vector3(1024, 800, 1), menu.transform.localScale);

		Host.Tap(shipsButton.gameObject);
		Host.Step(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(1.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("AgreedToLegal"));
		Assert.True(menu.GeofencePopup.activeSelf);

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

		Host.Reset(keepSavedData: true);
		Start();
		Host.Seconds(3);
		Assert.False(menu.legalPopup.activeSelf);
		Assert.False(menu.GeofencePopup.activeSelf);
		Assert.True(menu.settingsContainer.activeSelf);
	}

	[Fact]
	public void WithoutAConnectionTheGpsPromptIsSkipped() {
		Host.reachability = NetworkReachability.NotReachable;
		Start();
		menu.gameObject.SendMessage("AgreedToLegal");
		Host.Seconds(1.1f);
		Assert.False(menu.GeofencePopup.activeSelf);
		Assert.True(menu.settingsContainer.activeSelf);
	}
}
