/*
 * Drives the photo-capture flow through its UI buttons and checks the visible state after each
 * tap, frame step or timed wait. Build creates a camera, its preview and three overlays, a UI
 * camera and the shared menus, then runs a per-test delegate that wires buttons to those same
 * objects. The fields are filled inside Build and read by the assertions afterwards, so they must
 * be set before any tap. Overlays turns the three filter overlays into a string so filter state
 * can be compared in one assertion.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Filter = MOSPhotoCamera.PowerFilters;
using Mode = InteractManager.InteractMode;

public class PhotoTests : AppTest {
	/// <summary>
	/// Filled by Build; for DecidePhotoShare it holds a PhotoCameraDecide, which that test casts
	/// back.
	/// </summary>
	MOSPhotoCamera cam;
	Camera uiCam;
	UICheckbox power, share;
	GameObject shareMenu, bottom, ships, rescan, shot, back, pose, ghost, rotate, popup, icons;
	/// <summary>
	/// Holds the five share buttons, indexed by share type, or the four UI_PhotoShare buttons plus
	/// a tab in DecidePhotoShare.
	/// </summary>
	GameObject[] b = new GameObject[5];

	/// <summary>
	/// The shared objects are made before more runs, so the delegate can wire its buttons to cam,
	/// shareMenu, bottom, ships, rescan and ghost; decide picks the PhotoCameraDecide variant.
	/// </summary>
	void Build(Action more, bool decide = false) {
		Host.Build(delegate {
			cam = decide ? Make<PhotoCameraDecide>("Camera") : Make<MOSPhotoCamera>("Camera");
			cam.preview = Obj("Preview", cam.gameObject, false);
			cam.filterOverlays = new[] { Off("Premiere"), Off("Heat"), Off("XRay") };
			uiCam = Make<Camera>("UI");
			shareMenu = Off("Shares");
			bottom = Obj("Bottom");
			ships = Off("Ships");
			rescan = Off("Rescan");
			ghost = Off("Ghost");
			more();
		});
	}

	/// <summary>
	/// Passes false as Obj's third argument; tests that need one of these objects shown call
	/// SetActive(true) themselves, as with rescan.
	/// </summary>
	static GameObject Off(string name) { return Obj(name, null, false); }
	static void Tap(Component c) { Host.Tap(c.gameObject); }

	/// <summary>
	/// One digit per overlay, in the order Premiere, Heat, XRay: "010" means only the heat overlay
	/// is active, "000" that none are.
	/// </summary>
	string Overlays() { return string.Concat(Array.ConvertAll(cam.filterOverlays, o => o.activeSelf ? 1 : 0)); }

	static string Saved(string name) { return Path.Combine(Application.persistentDataPath, name); }
	static string Dialog { get { return EtceteraAndroid.progressDialogMessage; } }
	static string FbText { get { return SocialFacebook.Instance.shareMessage; } }

	/// <summary>
	/// Sets public fields directly, while PhotoFilter below sets its fields by name through Set.
	/// </summary>
	ApplyPowerFilterButton PowerButton(Filter f) {
		ApplyPowerFilterButton b = Make<ApplyPowerFilterButton>(f.ToString());
		b.powerFilter = f;
		b.screenshotManager = cam;
		return b;
	}

	ApplyPhotoFilterButton PhotoFilter(Filter f) {
		ApplyPhotoFilterButton b = Make<ApplyPhotoFilterButton>(f.ToString());
		Set(b, "powerFilter", f);
		Set(b, "screenshotManager", cam);
		Set(b, "otherFilterButtons", new ApplyPhotoFilterButton[0]);
		Set(b, "premiereGhostTracker", ghost);
		return b;
	}

	// share: 0 Facebook, 1 Twitter, 2 Email, 3 Save, 4 Close
	GameObject ShareButton(Type type, int share) {
		// The int is turned into the button type's nested ShareType enum through reflection, so 2
		// becomes that enum's member with value 2. Only the ships variants get shipsMenu and only
		// the UDT variant gets rescanButton, which is what the close checks in
		// ShareButtonsPostTheCapture rely on.
		Component b = Obj("Share " + share).AddComponent(type);
		Set(b, "shareType", Enum.ToObject(type.GetNestedType("ShareType"), share));
		Set(b, "screenshotManager", cam);
		Set(b, "shareMenu", shareMenu);
		Set(b, "bottomMenu", bottom);
		if (type != typeof(SocialShareButton)) Set(b, "shipsMenu", ships);
		if (type == typeof(ShipsUDTSocialShareButton)) Set(b, "rescanButton", rescan);
		return b.gameObject;
	}

	/// <summary>
	/// Adds the show-and-hide component to the same object as the button, so a tap on that button
	/// also hides hide and shows the listed objects.
	/// </summary>
	static void ShowAndHide(Type type, Component button, GameObject hide, params GameObject[] show) {
		Component c = button.gameObject.AddComponent(type);
		Set(c, "targetsToDisable", new[] { hide });
		Set(c, "targetsToEnable", show);
	}

	/// <summary>
	/// Runs once per interaction mode, because Back restores the rescan button only in UDT and the
	/// rotate slider only in LIFESIZE.
	/// </summary>
	[Theory]
	[InlineData(Mode.LIFESIZE)]
	[InlineData(Mode.UDT)]
	public void PhotoPausesTheSceneAndBackRestores(Mode mode) {
		InteractManager m = null;
		UIButton crest = null;
		Build(delegate {
			m = Make<InteractManager>("Scene");
			m.arCamera = Make<Camera>("AR");
			m.charactersRoot = Obj("Characters", m.arCamera.gameObject);
			m.MOS = Make<Animation>("MOS", m.charactersRoot).transform;
			m.MOS.animation.AddClip("idle", 10);
			m.Zod = Obj("Zod", m.charactersRoot).transform;
			m.leftIdleAnimationName = m.rightIdleAnimationName = m.leftToRightSwitchAnimationName = m.rightToLeftSwitchAnimationName = "idle";
			m.MOSLtoR = m.MOSRtoL = Make<AudioSource>("Swoosh");
			m.gestureHandler = Make<GestureHandler>("Gesture");
			m.targetBuildingBehaviour = Make<UserDefinedTargetBuildingBehaviour>("Builder");
			m.targetEventHandler = Make<UserDefinedTargetEventHandler>("Target");
			m.targetEventHandler.targetBuilder = m.targetBuildingBehaviour;
			m.rotationSlider = Make<RotationSliderHandler>("Slider");
			m.UDTInstructions = m.LifesizeInstructions = Make<UIWidget>("Help");
			m.rescanButtonManager = Make<RescanButton>("Rescans");
			// Made visible here so the test can see the photo tap hide it and Back bring it back.
			rescan.SetActive(true);
			rotate = Obj("Rotate");
			crest = Make<UIButton>("Crest");
			power = Make<UICheckbox>("Power");
			TakeScreenshotButton s = Make<TakeScreenshotButton>("Photo");
			BackFromScreenshotButton bk = Make<BackFromScreenshotButton>("Back");
			s.cameraAudioClip = new AudioClip("shutter");
			// Photo and Back buttons share every target, so Back undoes exactly what the photo tap
			// changed.
			s.photoManager = bk.photoManager = cam;
			s.sceneManager = bk.sceneManager = m;
			s.rescanButtonRoot = bk.rescanButtonRoot = rescan;
			s.rotateSliderRoot = bk.rotateSliderRoot = rotate;
			s.buttonsToSlide = bk.buttonsToSlide = new[] { crest };
			s.buttonsToUncheck = bk.buttonsToUncheck = new[] { power };
			s.slideHorizontal = bk.slideHorizontal = true;
			s.uiCameras = new[] { uiCam };
			ShowAndHide(typeof(UI_ButtonShowAndHide), s, bottom, shareMenu);
			shot = s.gameObject;
			back = bk.gameObject;
		});
		Host.Step();
		// Before InstructionsWereClosed is sent, a tap leaves the UI camera enabled, meaning no
		// capture starts.
		Host.Tap(shot);
		Assert.True(uiCam.enabled);

		m.gameObject.SendMessage("InstructionsWereClosed");
		m.currentMode = mode;
		power.isChecked = true;
		Host.Tap(shot);
		// Tapping twice in a row must still leave the same single paused state asserted below.
		Host.Tap(shot);
		Assert.False(uiCam.enabled || rescan.activeSelf || rotate.activeSelf || power.isChecked || bottom.activeSelf || !shareMenu.activeSelf);
		Assert.Equal("shutter", NGUITools.lastSound.name);
		// The file is written only on the next frame, so it is absent right after the tap and
		// present after Host.Step.
		Assert.False(File.Exists(Saved("photo.png")));
		Host.Step();
		Assert.True(cam.preview.activeSelf && uiCam.enabled && File.Exists(Saved("photo.png")));
		Host.Seconds(7);
		Assert.False(m.MOSLtoR.isPlaying);
		// After seven seconds the crest has slid horizontally to x = -1281, within one decimal
		// place, and the swoosh is still silent while the scene is paused.
		Assert.Equal(-1281, crest.transform.localPosition.x, 1);

		Host.Tap(back);
		Assert.False(cam.preview.activeSelf);
		Assert.Equal(mode == Mode.UDT, rescan.activeSelf);
		Assert.Equal(mode == Mode.LIFESIZE, rotate.activeSelf);
		Host.Seconds(10);
		Assert.True(m.MOSLtoR.isPlaying);
		Host.Tap(shot);
		// Four taps in all; the count of 2 fixes how many of them log a metric event.
		Assert.Equal(2, Metrics.events.Count);
	}

	/// <summary>
	/// The two power buttons list each other as others, so switching from heat to x-ray turns heat
	/// off, and a second tap on an active filter turns it off.
	/// </summary>
	[Fact]
	public void PowerFilterTogglesItsOverlay() {
		ApplyPowerFilterButton heat = null, xray = null;
		Build(delegate {
			heat = PowerButton(Filter.HeatVision);
			xray = PowerButton(Filter.XRayVision);
			heat.otherFilterButtons = new[] { xray };
			xray.otherFilterButtons = new[] { heat };
		});
		Tap(heat);
		Assert.Equal("010", Overlays());
		Tap(xray);
		Assert.Equal("001", Overlays());
		Tap(heat);
		Assert.Equal("010", Overlays());
		Tap(heat);
		Assert.Equal("000", Overlays());
	}

	/// <summary>
	/// The unlock flag decides the popup and whether power stays checked; the editor flag only lets
	/// the filter buttons work, so with it set and no unlock the heat button is enabled while the
	/// popup still shows.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void PowerButtonGatesFiltersOnTheUnlock(bool unlocked, bool editor) {
		Unlocks.PhotoFilters = unlocked;
		Host.isEditor = editor;
		MonoBehaviour heat = null, fb = null;
		Build(delegate {
			heat = PowerButton(Filter.HeatVision);
			// Heat and Facebook start disabled, so an enabled state after a tap comes from the
			// controllers.
			heat.enabled = false;
			fb = Make<UIButton>("Facebook");
			fb.enabled = false;
			popup = Off("Unlock");
			power = Make<UICheckbox>("Power");
			share = Make<UICheckbox>("Share");
			PowerFilterUIController ui = power.gameObject.AddComponent<PowerFilterUIController>();
			ui.targets = new[] { heat };
			ui.powerFilterUIRoot = popup;
			ui.buttonsToUncheck = new[] { share };
			ShareUIController su = share.gameObject.AddComponent<ShareUIController>();
			su.targets = new[] { fb };
			su.buttonsToUncheck = new[] { power };
			PowerFiltersCloseButton c = Make<PowerFiltersCloseButton>("Close");
			c.powerFiltersPopupRoot = popup;
			c.screenshotManager = cam;
			c.powerButton = power;
			back = c.gameObject;
		});
		Host.Step();
		Tap(share);
		Assert.True(fb.enabled);
		Tap(power);
		// Power and Share uncheck each other, so checking power unchecks share and disables its
		// Facebook button.
		Assert.False(share.isChecked || fb.enabled);
		Assert.Equal(!unlocked, popup.activeSelf);
		Assert.Equal(unlocked || editor, heat.enabled);

		Host.Tap(back);
		Assert.True(cam.preview.activeSelf && !popup.activeSelf);
		// Closing the popup keeps power checked only when the filters are unlocked.
		Assert.Equal(unlocked, power.isChecked);
		Tap(share);
		Assert.False(heat.enabled || power.isChecked);
	}

	/// <summary>
	/// Runs once per share-button class; only the close behaviour differs between them, as the last
	/// assertions check.
	/// </summary>
	[Theory]
	[InlineData(typeof(SocialShareButton))]
	[InlineData(typeof(ShipsSocialShareButton))]
	[InlineData(typeof(ShipsUDTSocialShareButton))]
	public void ShareButtonsPostTheCapture(Type type) {
		// Stored so the final assertion can check that closing the share menu puts the Facebook
		// message back.
		string text = FbText;
		Build(delegate {
			cam.preview.SetActive(true);
			shareMenu.SetActive(true);
			bottom.SetActive(false);
			Make<ShareNotifications>("Notes");
			for (int i = 0; i < 5; i++) b[i] = ShareButton(type, i);
		});
		SocialFacebook.Instance.UpdateShareMessage("My pic");
		Host.Tap(b[0]);
		// The progress dialog stays up until the next frame, when the post is sent and the dialog
		// cleared.
		Assert.Equal("Uploading photo..", Dialog);
		Host.Step();
		Assert.Equal("My pic", SocialNetwork.Facebook.lastPostText);
		Assert.True(File.Exists(SocialNetwork.Facebook.lastPostImage));
		Assert.Null(Dialog);

		Host.Tap(b[1]);
		Assert.Equal(SocialTwitter.Instance.shareMessage, SocialNetwork.Twitter.lastPostText);
		Host.Tap(b[2]);
		Assert.Equal(SocialEmail.Instance.shareSubject, EtceteraAndroid.emailSubject);
		Assert.Equal(SocialEmail.Instance.shareMessage, EtceteraAndroid.emailBody);
		Assert.True(File.Exists(EtceteraAndroid.emailAttachment));

		Host.Tap(b[3]);
		// At 0.9 seconds the save dialog is showing and no Photos folder exists yet; by 1.1
		// seconds exactly one file has been saved.
		Host.Seconds(0.9f);
		Assert.Equal("Saving photo..", Dialog);
		Assert.False(Directory.Exists(Saved("Photos")));
		Host.Seconds(0.2f);
		Assert.Single(Directory.GetFiles(Saved("Photos")));
		Assert.Null(Dialog);

		// A refused post and then a refused login must both clear the dialog rather than leave it
		// open.
		SocialNetwork.Facebook.refusePost = true;
		Host.Tap(b[0]);
		Host.Step();
		Assert.Null(Dialog);
		SocialNetwork.Facebook = new SocialNetwork("Facebook") { refuseLogin = true };
		Host.Tap(b[0]);
		Host.Step();
		Assert.Null(Dialog);

		Host.Tap(b[4]);
		Assert.True(!shareMenu.activeSelf && !cam.preview.activeSelf && bottom.activeSelf);
		Assert.Equal(type != typeof(SocialShareButton), ships.activeSelf);
		Assert.Equal(type == typeof(ShipsUDTSocialShareButton), rescan.activeSelf);
		Assert.Equal(text, FbText);
	}

	/// <summary>
	/// Covers the 2D flow: posing loads a registered level, the photo shows share icons instead of
	/// the bottom menu, and Back removes the applied filter.
	/// </summary>
	[Fact]
	public void PosePhotoShowsShareIconsThenPoses() {
		Unlocks.PremierePass = true;
		// Loading Interact_MOS1 creates a new "Pose" object, so the MOS1 pose button can be
		// checked by the swap of that object.
		Host.RegisterLevel("Interact_MOS1", () => Obj("Pose"));
		Interact2DManager m = null;
		ApplyPhotoFilterButton heat = null;
		MOSPoseButton mos3 = null;
		Build(delegate {
			m = Make<Interact2DManager>("Scene");
			m.restartPremierePass = true;
			m.charactersRoot = Off("Characters");
			pose = Make<MOSPoseButton>("MOS1").gameObject;
			mos3 = Make<MOSPoseButton>("MOS3");
			Set(mos3, "pose", MOSPoseButton.MOSPose.MOS3);
			Set(mos3, "premiereGhostTracker", ghost);
			Set(pose.GetComponent<MOSPoseButton>(), "premiereGhostTracker", ghost);
			heat = PhotoFilter(Filter.HeatVision);
			icons = Off("Icons");
			TakeScreenshotButton2D s = Make<TakeScreenshotButton2D>("Photo");
			s.photoManager = cam;
			s.sceneManager = m;
			s.uiCameras = new[] { uiCam };
			Set(s, "shareIcons", icons);
			Set(s, "bottomMenu", bottom);
			Set(s, "filterButtons", new[] { heat });
			ShowAndHide(typeof(UI_ButtonShowAndHide2D), s, pose);
			BackFromScreenshotButton2D bk = Make<BackFromScreenshotButton2D>("Back");
			bk.photoManager = cam;
			bk.sceneManager = m;
			bk.poseButtons = new[] { pose };
			bk.buttonsToSlide = new UIButton[0];
			bk.buttonsToUncheck = new UICheckbox[0];
			shot = s.gameObject;
			back = bk.gameObject;
		});
		m.gameObject.SendMessage("InstructionsWereClosed");
		Assert.True(m.charactersRoot.activeSelf);
		// With the premiere pass set, tapping the MOS3 pose shows the ghost tracker.
		Tap(mos3);
		Assert.True(ghost.activeSelf);

		GameObject old = Obj("Pose");
		Host.Tap(pose);
		Host.Step();
		// Unity's overloaded == reports the destroyed old Pose as null, while the newly loaded one
		// is found; posing also hides the ghost.
		Assert.True(old == null && GameObject.Find("Pose") != null && !ghost.activeSelf);

		Host.Tap(shot);
		Assert.False(uiCam.enabled || pose.activeSelf);
		Host.Step();
		Assert.True(cam.preview.activeSelf && icons.activeSelf && uiCam.enabled && !bottom.activeSelf);
		Tap(heat);
		Assert.Equal("010", Overlays());

		Host.Tap(back);
		Assert.True(!cam.preview.activeSelf && !heat.filterApplied && pose.activeSelf);
		Assert.Equal("000", Overlays());
		// Taking a second photo after Back must pause again, so Back leaves the photo button
		// usable.
		Host.Tap(shot);
		Assert.False(uiCam.enabled);
	}

	/// <summary>
	/// Without the pass the Premiere filter shows no overlay, the "Pose" object is no longer found
	/// and the ghost appears; with the pass the overlay shows and the share texts change.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PremiereNeedsThePass(bool pass) {
		Unlocks.PremierePass = pass;
		string text = FbText;
		ApplyPhotoFilterButton premiere = null, heat = null;
		Build(delegate {
			premiere = PhotoFilter(Filter.Premiere);
			heat = PhotoFilter(Filter.HeatVision);
			Obj("Pose");
		});
		Tap(premiere);
		Assert.Equal(pass ? "100" : "000", Overlays());
		Assert.Equal(pass, GameObject.Find("Pose") != null);
		Assert.Equal(!pass, ghost.activeSelf);
		Assert.Equal(pass, FbText != text);
		// StartsWith takes the expected start first, so the Twitter message must begin with the
		// Facebook message.
		Assert.StartsWith(FbText, SocialTwitter.Instance.shareMessage);
		Assert.Equal(FbText, SocialEmail.Instance.shareMessage);

		// Switching to heat turns premiere off and puts the original Facebook message back.
		Tap(heat);
		Assert.Equal("010", Overlays());
		Assert.Equal(text, FbText);
	}

	/// <summary>
	/// All four UI_PhotoShare buttons get Save except Facebook, so in this setup the camera and
	/// retake buttons differ from Save only by their names.
	/// </summary>
	[Fact]
	public void DecidePhotoShare() {
		string[] names = { "Button - Camera", "Button - 5 - Retake", "Facebook", "Save" };
		Build(delegate {
			for (int i = 0; i < 4; i++) {
				UI_PhotoShare p = Make<UI_PhotoShare>(names[i]);
				p.pcd = (PhotoCameraDecide)cam;
				p.shareMenuParent = shareMenu;
				p.camButton = bottom;
				p.uiCameras = new[] { uiCam };
				p.shareType = i == 2 ? UI_PhotoShare.ShareType.Facebook : UI_PhotoShare.ShareType.Save;
				b[i] = p.gameObject;
			}
			b[4] = Make<UI_ButtonActions>("Tab").gameObject;
		}, true);
		Host.Tap(b[0]);
		Assert.True(!uiCam.enabled && !bottom.activeSelf && shareMenu.activeSelf);
		Host.Step();
		Assert.True(cam.preview.activeSelf && uiCam.enabled && File.Exists(Saved("photo.png")));

		Host.Tap(b[2]);
		Assert.Equal("Uploading photo..", Dialog);
		Host.Step();
		Assert.Equal(1, SocialNetwork.Facebook.posts);
		Assert.Null(Dialog);

		Host.Tap(b[3]);
		// Retake is tapped in the middle of the save; the menu closes at once, yet one second
		// later the UI camera is back and one file has been saved.
		Assert.False(uiCam.enabled);
		Host.Seconds(0.5f);
		Host.Tap(b[1]);
		Assert.Null(Dialog);
		Assert.True(!shareMenu.activeSelf && !cam.preview.activeSelf && bottom.activeSelf);
		Host.Seconds(1);
		Assert.True(uiCam.enabled);
		Assert.Single(Directory.GetFiles(Saved("Photos")));

		Host.Tap(b[0]);
		Host.Step();
		// The tab button closes the share menu and preview just as retake does.
		Host.Tap(b[4]);
		Assert.True(!shareMenu.activeSelf && !cam.preview.activeSelf && bottom.activeSelf);
	}
}
