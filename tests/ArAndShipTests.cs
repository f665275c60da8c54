/*
 * Tests for the AR character scene, the ship viewer, ship photos and the ships shown on a
 * user-built image target. Each builder helper creates its scene's objects inside Host.Build,
 * wires their fields directly or through AppTest.Set, stores the parts in this class's fields for
 * the test to read, and ends with a Host.Step so the components' startup code has run before
 * anything is tapped. Tests then tap objects, send messages, step Host and assert on active flags,
 * renderers, playing clips and saved PlayerPrefs. NewTarget is shared by the AR and user-target
 * tests and depends on MakeBuilder having run first.
 */
using UnityEngine;
using Xunit;
using Ship = ShipController.MOSShip;
using Status = TrackableBehaviour.Status;
using Centre = QCARBehaviour.WorldCenterMode;

/// <summary>
/// Fields are filled by the Build helpers; a test only reads those its helper set, so the rest stay
/// null in that test.
/// </summary>
public class ArAndShipTests : AppTest {
	InteractManager im;
	UICheckbox modeBox;
	CrestToggleButton crest;
	UISlider slider;
	UserDefinedTargetBuildingBehaviour builder;
	UserDefinedTargetEventHandler udt;
	ShipController ships;
	ShipsActivateButton activate;
	UILabel activateLabel, exploreLabel;
	LastShipManager last;
	ShipUDTSelectButton[] picks;
	TakeShipsScreenshotButton shot;
	MOSPhotoCamera photo;
	Camera uiCam;
	/// <summary>
	/// Indexed in the order of the field names in BuildPhoto: share icons, bottom menu, ships menu,
	/// rescan button.
	/// </summary>
	GameObject[] photoUI;

	/// <summary>
	/// Clips come as name/length pairs, so ("idle", 3) adds a clip named idle of length 3; the
	/// array must hold an even count or clips[i + 1] reads past its end.
	/// </summary>
	static Animation Anim(GameObject go, params object[] clips) {
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2) a.AddClip((string)clips[i], (int)clips[i + 1]);
		return a;
	}

	static AudioSource Sound() { return Make<AudioSource>("Sound"); }

	/// <summary>
	/// Uses activeSelf, so an object under an inactive parent still counts as shown.
	/// </summary>
	static bool Shown(Component c) { return c.gameObject.activeSelf; }

	/// <summary>
	/// Needs a Renderer on the object; GetComponent returns null without one and the call throws.
	/// </summary>
	static bool Drawn(Component c) { return c.GetComponent<Renderer>().enabled; }

	/// <summary>
	/// The handler clones the template for each built target, so whatever the caller puts under the
	/// template appears on every target.
	/// </summary>
	void MakeBuilder(ImageTargetBehaviour template) {
		builder = Make<UserDefinedTargetBuildingBehaviour>("Builder");
		udt = builder.gameObject.AddComponent<UserDefinedTargetEventHandler>();
		udt.targetBuilder = builder;
		udt.ImageTargetTemplate = template;
	}

	/// <summary>
	/// Looks the new target up by Unity's clone name; GameObject.Find only sees active objects, and
	/// the null result means no target was built, for example while the builder is not scanning.
	/// </summary>
	TrackableBehaviour NewTarget() {
		builder.BuildTargetFromCameraFrame();
		Host.Step();
		GameObject target = GameObject.Find("ImageTarget(Clone)");
		return target ? target.GetComponent<TrackableBehaviour>() : null;
	}

	void MakeActivateButton() {
		activate = Make<ShipsActivateButton>("Activate");
		Set(activate, "buttonLabel", activateLabel = Make<UILabel>("Label", activate.gameObject));
	}

	/// <summary>
	/// Parents under im.charactersRoot, so it must run after that field is set; idle clips are 10
	/// long and the switch clips 1.
	/// </summary>
	Transform Character(string name) {
		return Anim(Obj(name, im.charactersRoot), "idleL", 10, "idleR", 10, "toR", 1, "toL", 1).transform;
	}

	void BuildAR() {
		Host.Build(delegate {
			im = Make<InteractManager>("Interact");
			GameObject cam = Obj("Camera");
			cam.tag = "MainCamera";
			im.arCamera = cam.AddComponent<Camera>();
			im.charactersRoot = Obj("Characters", cam);
			im.MOS = Character("MOS");
			im.Zod = Character("Zod");
			im.Zod.localEulerAngles = new Vector3(0, 180, 0);
			im.leftIdleAnimationName = "idleL";
			im.rightIdleAnimationName = "idleR";
			im.leftToRightSwitchAnimationName = "toR";
			im.rightToLeftSwitchAnimationName = "toL";
			im.MOSLtoR = Sound();
			im.MOSRtoL = Sound();
			im.ZodLtoR = Sound();
			im.ZodRtoL = Sound();
			im.gestureHandler = Make<GestureHandler>("Gestures");
			// The template starts inactive; NewTarget only ever finds its clones by their clone
			// name.
			MakeBuilder(Obj("ImageTarget", null, false).AddComponent<ImageTargetBehaviour>());
			im.targetBuildingBehaviour = builder;
			im.targetEventHandler = udt;
			udt.charactersRoot = im.charactersRoot;
			im.UDTInstructions = Make<UIWidget>("UDT");
			im.LifesizeInstructions = Make<UIWidget>("Lifesize");
			im.rescanButtonManager = Make<RescanButton>("Rescan");
			im.rescanButtonManager.theButton = Obj("Button");
			slider = Make<UISlider>("Slider");
			var rotation = im.rotationSlider = slider.gameObject.AddComponent<RotationSliderHandler>();
			rotation.theSlider = slider;
			rotation.sliderRoot = slider.gameObject;
			rotation.toRotate = im.MOS;
			im.crestToggleButton = crest = Make<CrestToggleButton>("Crest");
			// Three crest states in this order: MOS, Zod, then the user state, in which the tests
			// show both characters and the slider hidden.
			crest.toggleSprites = new[] { Make<UISprite>("MOS"), Make<UISprite>("Zod"), Make<UISprite>("User") };
			crest.sceneManager = im;
			crest.eventReceiver = im.gameObject;
			crest.functionName = "SwapCharacters";
			var mode = Make<UI_LifesizeButton>("Mode");
			modeBox = mode.gameObject.AddComponent<UICheckbox>();
			mode.interactMgr = im;
			mode.continueButton = Obj("Continue", null, false).AddComponent<UIButton>();
			// These elements are what the mode button hides in target mode, which is why the
			// slider is hidden after the first mode tap.
			mode.rotationSliderElements = new[] { slider.gameObject };
		});
		Host.Step();
	}

	[Fact]
	public void ModeChoiceScansForATargetThatCarriesTheCharactersOrShowsThem() {
		BuildAR();
		Assert.True(Shown(im.LifesizeInstructions));
		Assert.False(im.rescanButtonManager.theButton.activeSelf);

		// First tap switches to target mode: the target instructions show, the characters hide and
		// the continue button is activated.
		Host.Tap(modeBox.gameObject);
		Assert.True(Shown(im.UDTInstructions));
		Assert.False(im.charactersRoot.activeSelf);
		Assert.True(GameObject.Find("Continue") != null);
		Assert.False(Shown(slider));
		// Closing the instructions is what starts scanning, not the mode tap itself.
		im.gameObject.SendMessage("InstructionsWereClosed");
		Assert.True(builder.IsScanning);

		// Back to life-size mode; scanning only reports stopped after one more step.
		Host.Tap(modeBox.gameObject);
		Assert.True(Shown(im.LifesizeInstructions));
		Host.Step();
		Assert.False(builder.IsScanning);
		im.gameObject.SendMessage("InstructionsWereClosed");
		Assert.True(im.charactersRoot.activeSelf);
		Assert.True(Shown(slider));
		// Outside target mode the builder builds nothing, so no clone is found.
		Assert.Null(NewTarget());

		// Each target built in target mode takes the characters as children, and the previous
		// target is destroyed, which Unity's overloaded == reports as null.
		Host.Tap(modeBox.gameObject);
		im.gameObject.SendMessage("InstructionsWereClosed");
		var first = NewTarget();
		Assert.Same(first.transform, im.charactersRoot.transform.parent);
		Assert.True(im.charactersRoot.activeSelf);
		var second = NewTarget();
		Assert.Same(second.transform, im.charactersRoot.transform.parent);
		Assert.True(first == null);

		// Leaving target mode hands the characters back to the AR camera and stops scanning.
		Host.Tap(modeBox.gameObject);
		Assert.Same(im.arCamera.transform, im.charactersRoot.transform.parent);
		Assert.False(builder.IsScanning);
	}

	[Fact]
	public void CharactersLoopClipsAndTheCrestSwapsThem() {
		BuildAR();
		Animation mos = im.MOS.animation;
		Assert.True(mos.IsPlaying("idleL"));
		// After 6 seconds of the left idle the character has switched right with its sound; 7 more
		// seconds bring the switch back.
		Host.Seconds(6);
		Assert.True(mos.IsPlaying("toR") && im.MOSLtoR.isPlaying);
		Host.Seconds(7);
		Assert.True(mos.IsPlaying("toL") && im.MOSRtoL.isPlaying);
		// A slider value of 0.25 turns MOS to 90 degrees, so the full slider range spans 360.
		slider.sliderValue = 0.25f;
		Assert.Equal(90, im.MOS.localEulerAngles.y, 2);

		// The crest swaps to Zod, which starts on the left idle, and the slider is reset to the
		// middle, 0.5.
		Host.Tap(crest.gameObject);
		Host.Step();
		Assert.True(im.Zod.animation.IsPlaying("idleL"));
		Assert.Equal(0.5f, slider.sliderValue, 3);
		Host.Seconds(6);
		Assert.True(im.ZodLtoR.isPlaying);

		// The third crest state hides both characters and the slider and sets it to 0; tapping on
		// and calling RevertToMOS brings MOS and the slider back.
		Host.Tap(crest.gameObject);
		Assert.False(Shown(im.MOS) || Shown(im.Zod));
		Assert.False(Shown(slider));
		Assert.Equal(0, slider.sliderValue);
		Host.Tap(crest.gameObject);
		crest.RevertToMOS();
		Assert.True(Shown(im.MOS) && Shown(slider));
	}

	[Fact]
	public void UdtModeSkipsTheEmptyCrest() {
		BuildAR();
		// Two taps move the crest to the user state before target mode is entered.
		Host.Tap(crest.gameObject);
		Host.Tap(crest.gameObject);
		Host.Tap(modeBox.gameObject);
		im.gameObject.SendMessage("InstructionsWereClosed");
		// Entering target mode from the user state shows MOS, and the crest then alternates MOS
		// and Zod only, with the slider kept hidden.
		Assert.True(Shown(im.MOS));
		Host.Tap(crest.gameObject);
		Assert.True(Shown(im.Zod));
		Assert.False(Shown(slider));
		Host.Tap(crest.gameObject);
		Assert.True(Shown(im.MOS));
	}

	[Fact]
	public void CameraFollowsTheDevice() {
		GameObject world = Obj("World"), cam = Obj("Camera", world);
		cam.AddComponent<CameraMotion>();
		Host.Step();
		// CameraMotion inserts a parent named after itself between the world and the camera.
		Assert.Equal("CameraMotion", cam.transform.parent.name);
		Assert.Same(world.transform, cam.transform.parent.parent);
		Assert.Equal(Centre.NONE, QCARManager.Instance.WorldCenterMode);
		// A device rotation of 45 degrees about y shows up one step later as the camera's local y
		// angle.
		SensorHelper.rotation = Quaternion.Euler(0, 45, 0);
		Host.Step();
		Assert.Equal(45, cam.transform.localEulerAngles.y, 2);
		// Destroying the camera puts the world centre mode back to the first target.
		Object.Destroy(cam);
		Host.Step();
		Assert.Equal(Centre.FIRST_TARGET, QCARManager.Instance.WorldCenterMode);
	}

	void BuildShips() {
		Host.Build(delegate {
			ships = Make<ShipController>("Ships");
			// Seven slots where index i holds ship value i + 1, so index 0 is BlackZero, 1
			// ScoutShip and 5 Hammerhead in the tests; the clips are activate 2, idle 3 and
			// deactivate 1 long.
			ships.ships = new GameObject[7];
			for (int i = 0; i < 7; i++)
				Anim(ships.ships[i] = Obj(((Ship)(i + 1)).ToString()), "activate", 2, "idle", 3, "deactivate", 1);
			MakeActivateButton();
			ships.activateButton = activate;
			// The terraform object starts inactive and is only shown during a BlackZero idle.
			activate.blackZeroTerraform = Obj("Terraform", null, false);
			last = Make<LastShipManager>("Last");
			var explore = Make<ExploreMoreButton>("Explore More");
			Set(explore, "exploreMoreLabel", exploreLabel = Make<UILabel>("Label", explore.gameObject));
			Set(explore, "lastShip", last);
			ships.selectButtons = new ShipSelectButton[7];
			for (int i = 0; i < 7; i++) ships.selectButtons[i] = SelectButton((Ship)(i + 1));
		});
		Host.Step();
	}

	/// <summary>
	/// Fills the button's private fields; each button gets its own three sounds, which the activate
	/// button takes over when that ship is selected.
	/// </summary>
	ShipSelectButton SelectButton(Ship ship) {
		var b = Make<ShipSelectButton>("Select " + ship);
		Set(b, "shipController", ships);
		Set(b, "ship", ship);
		Set(b, "lastShip", last);
		Set(b, "exploreMoreLabel", exploreLabel);
		Set(b, "activateButton", activate);
		foreach (string f in new[] { "shipActivateAudio", "shipIdleAudio", "shipDeactivateAudio" }) Set(b, f, Sound());
		return b;
	}

	[Fact]
	public void OpensOnTheSavedShipThenAnUnlockedShipActivatesAndDeactivates() {
		PlayerPrefs.SetString("ActiveShip", "Hammerhead");
		Unlocks.SetShipUnlocked(Ship.Hammerhead, true);
		Unlocks.SetShipUnlocked(Ship.BlackZero, true);
		BuildShips();
		// The saved ActiveShip picks which ship is shown at start: Hammerhead is index 5.
		Assert.True(ships.ships[5].activeSelf && !ships.ships[0].activeSelf && Shown(activate));
		Assert.Same(Get<AudioSource>(ships.selectButtons[5], "shipActivateAudio"), activate.shipActivateAudio);
		// The explore button saves the current ship name under ShipsUDT.
		Host.Tap(exploreLabel.transform.parent.gameObject);
		Assert.Equal("Hammerhead", PlayerPrefs.GetString("ShipsUDT"));

		Host.Tap(ships.selectButtons[0].gameObject);
		Assert.True(ships.ships[0].activeSelf && Shown(activate));
		Assert.False(ships.ships[1].activeSelf);
		Animation anim = ships.ships[0].animation;
		GameObject terraform = activate.blackZeroTerraform;

		// Activating plays the 2-second activate clip, then the looping idle; the terraform
		// appears half a second into the idle, 2.5 seconds after the tap.
		Host.Tap(activate.gameObject);
		Assert.True(anim.IsPlaying("activate") && activate.shipActivateAudio.isPlaying);
		Assert.Equal("DEACTIVATE", activateLabel.text);
		Host.Seconds(2);
		Assert.True(anim.IsPlaying("idle") && activate.shipIdleAudio.isPlaying && activate.shipIdleAudio.loop);
		Assert.False(terraform.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(terraform.activeSelf);

		// Deactivating stops the idle sound, restores the label and hides the terraform within
		// half a second.
		Host.Tap(activate.gameObject);
		Assert.True(anim.IsPlaying("deactivate") && activate.shipDeactivateAudio.isPlaying);
		Assert.False(activate.shipIdleAudio.isPlaying);
		Assert.Equal("ACTIVATE", activateLabel.text);
		Host.Seconds(0.5f);
		Assert.False(terraform.activeSelf);

		Host.Tap(exploreLabel.transform.parent.gameObject);
		Assert.Equal("BlackZero", PlayerPrefs.GetString("ShipsUDT"));

		// Deactivating before the activate clip ends means no idle and no terraform follow.
		Host.Tap(activate.gameObject);
		Host.Tap(activate.gameObject);
		Host.Seconds(3);
		Assert.False(anim.IsPlaying("idle") || activate.shipIdleAudio.isPlaying || terraform.activeSelf);
		// Selecting another ship while activating stops that ship's clips and the idle sound.
		Host.Tap(activate.gameObject);
		Host.Tap(ships.selectButtons[5].gameObject);
		Host.Seconds(3);
		Assert.False(ships.ships[5].animation.isPlaying || activate.shipIdleAudio.isPlaying);
	}

	[Fact]
	public void LockedShipsCantActivateOnlyBlackTerraforms() {
		BuildShips();
		GameObject scout = ships.selectButtons[1].gameObject;
		Host.Tap(scout);
		Assert.True(ships.ships[1].activeSelf);
		// A locked ship is still shown, but the activate button stays hidden until the ship is
		// unlocked.
		Assert.False(Shown(activate));

		Unlocks.SetShipUnlocked(Ship.ScoutShip, true);
		Host.Tap(scout);
		Host.Tap(activate.gameObject);
		Host.Seconds(3);
		Assert.True(ships.ships[1].animation.IsPlaying("idle"));
		// Only BlackZero terraforms; ScoutShip reaches its idle with the terraform still hidden.
		Assert.False(activate.blackZeroTerraform.activeSelf);
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void BlackZeroInvadesLockedUntilThreeShips(int unlocked, bool locked) {
		// Unlocks ships with values 1 up to the given count, so 2 unlocks BlackZero and ScoutShip.
		for (int i = 1; i <= unlocked; i++) Unlocks.SetShipUnlocked((Ship)i, true);
		var button = Make<BlackZeroInvadesButton>("Invades");
		GameObject lockIcon = Obj("Lock"), popup = Obj("Popup", null, false);
		Set(button, "lockIcon", lockIcon);
		Set(button, "blackZeroPopup", popup);
		Host.Step();
		Host.Tap(button.gameObject);
		Assert.Equal(locked, lockIcon.activeSelf);
		Assert.Equal(locked, popup.activeSelf);
	}

	[Fact]
	public void ShipContentHidesUnderTheImageTarget() {
		GameObject target = Obj("ImageTarget"), ship = Obj("Ship");
		Renderer hull = Obj("Hull", ship).AddComponent<Renderer>();
		ship.AddComponent<ShipContentBehavior>();
		Host.Step();
		// At start the ship's child renderers are disabled and the ship is moved under the object
		// named ImageTarget.
		Assert.False(hull.enabled);
		Assert.Same(target.transform, ship.transform.parent);
	}

	void BuildPhoto() {
		Host.Build(delegate {
			photo = Make<MOSPhotoCamera>("Photo");
			photo.preview = Obj("Preview", null, false);
			photo.filterOverlays = new GameObject[0];
			shot = Make<TakeShipsScreenshotButton>("Take Photo");
			shot.photoManager = photo;
			shot.cameraAudioClip = new AudioClip("shutter");
			shot.uiCameras = new[] { uiCam = Make<Camera>("UI Camera") };
			string[] fields = { "shareIcons", "bottomMenu", "shipsMenu", "rescanButton" };
			photoUI = new GameObject[4];
			// The share icons (index 0) start inactive and the other three active, as i > 0 gives.
			for (int i = 0; i < 4; i++) Set(shot, fields[i], photoUI[i] = Obj(fields[i], null, i > 0));
		});
		Host.Step();
	}

	[Fact]
	public void ShipsPhotoHidesTheUiThenShowsSharing() {
		BuildPhoto();
		Host.Tap(shot.gameObject);
		// The tap hides the UI cameras, the rescan button and the preview and plays the shutter
		// clip.
		Assert.False(uiCam.enabled || photoUI[3].activeSelf || photo.preview.activeSelf);
		Assert.Equal("shutter", NGUITools.lastSound.name);
		// One step later the preview and UI cameras return with the share icons, while the bottom
		// and ships menus stay hidden.
		Host.Step();
		Assert.True(photo.preview.activeSelf);
		Assert.True(uiCam.enabled && photoUI[0].activeSelf);
		Assert.False(photoUI[1].activeSelf || photoUI[2].activeSelf);

		// A tap while the preview is open takes no photo; after ClosePreview the next tap hides
		// the UI again.
		Host.Tap(shot.gameObject);
		Assert.True(uiCam.enabled);
		photo.ClosePreview();
		Host.Tap(shot.gameObject);
		Assert.False(uiCam.enabled);
	}

	void BuildUdtShips() {
		Host.Build(delegate {
			MakeActivateButton();
			GameObject template = Obj("ImageTarget", null, false);
			var teh = template.AddComponent<ShipsUDTTrackableEventHandler>();
			var models = new GameObject[2];
			picks = new ShipUDTSelectButton[2];
			for (int i = 0; i < 2; i++) {
				// Models are children of the template, so every cloned target carries both; model
				// i is ship i + 1, matching the pref IDs order below.
				models[i] = Obj(((Ship)(i + 1)).ToString(), template);
				models[i].AddComponent<Renderer>();
				var info = models[i].AddComponent<UDTShipInfo>();
				info.theShip = Anim(models[i], "activate", 1);
				info.activateAudio = info.deactivateAudio = Sound();
				picks[i] = Make<ShipUDTSelectButton>("Pick");
				Set(picks[i], "ship", (Ship)(i + 1));
				Set(picks[i], "activateButton", activate);
			}
			Set(teh, "ships", models);
			Set(teh, "shipPlayerPrefIDs", new[] { "BlackZero", "ScoutShip" });
			Set(teh, "shipButtons", picks);
			Set(teh, "activateButton", activate);
			MakeBuilder(template.AddComponent<ImageTargetBehaviour>());
		});
		Host.Step();
		// Scanning starts after the step so the first NewTarget builds at once.
		builder.StartScanning();
	}

	[Fact]
	public void BuiltTargetShowsTheSavedShipAndPicksSwitch() {
		PlayerPrefs.SetString("ShipsUDT", "ScoutShip");
		Unlocks.SetShipUnlocked(Ship.BlackZero, true);
		BuildUdtShips();
		// The ScoutShip pick is hidden because only BlackZero is unlocked.
		Assert.False(Shown(picks[1]));
		var target = NewTarget();
		var s = target.GetComponentsInChildren<UDTShipInfo>();
		// Before tracking, the saved ship is not drawn and the activate button is hidden.
		Assert.False(Drawn(s[1]) || Shown(activate));

		// Tracking shows only the saved ship, ScoutShip, even though it is locked.
		target.SetStatus(Status.TRACKED);
		Assert.False(Shown(s[0]));
		Assert.True(Drawn(s[1]));
		Host.Tap(activate.gameObject);
		Assert.True(s[1].theShip.IsPlaying("activate"));

		// A pick saves its ship under ShipsUDT and swaps which model is active and drawn.
		Host.Tap(picks[0].gameObject);
		Assert.Equal("BlackZero", PlayerPrefs.GetString("ShipsUDT"));
		Assert.False(Shown(s[1]));
		Assert.True(Drawn(s[0]));

		// Losing the target hides the model's renderer and the activate button.
		target.SetStatus(Status.NOT_FOUND);
		Assert.False(Drawn(s[0]) || Shown(activate));
	}

	[Fact]
	public void PhotoWaitsForTheTargetABuildReplacesItAndCancelStopsScanning() {
		BuildUdtShips();
		BuildPhoto();
		var first = NewTarget();
		// The photo is refused while the target is not detected, so the UI camera stays on.
		Host.Tap(shot.gameObject);
		Assert.True(uiCam.enabled);
		first.SetStatus(Status.DETECTED);
		// GetComponentsInChildren skips inactive objects, so after detection no active ship model
		// remains on this target, the activate button stays hidden and a photo is taken.
		Assert.Empty(first.GetComponentsInChildren<UDTShipInfo>());
		Assert.False(Shown(activate));
		Host.Tap(shot.gameObject);
		Assert.False(uiCam.enabled);

		// A new build destroys the previous target.
		var second = NewTarget();
		Assert.NotSame(first, second);
		Assert.True(first == null);
		var hide = Make<HideUDTUI>("Back");
		Set(hide, "targetEventHandler", udt);
		// The back button stops scanning after a step, so NewTarget finds the surviving second
		// target again.
		Host.Tap(hide.gameObject);
		Host.Step();
		Assert.False(builder.IsScanning);
		Assert.Same(second, NewTarget());
	}
}
