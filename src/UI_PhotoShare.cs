/*
 * Runs the photo share buttons: camera opens the share menu and takes a photo with the UI cameras
 * off, retake closes the menu, and the others share by shareType. Social success or fail events
 * hide the progress dialog, and a tab switch closes the menu and the preview. OnDestroy removes
 * every handler that Awake adds.
 */
using UnityEngine;
using System.Collections;

public class UI_PhotoShare : MonoBehaviour {
	public enum ShareType {Facebook,Twitter,Email,Save,None}
	public PhotoCameraDecide pcd;
	/// <summary>
	/// Static, so every instance reads and flips the same menu state; ToggleShareMenu is the only
	/// writer.
	/// </summary>
	public static bool _isShareMenuOn = false;
	
	public GameObject shareMenuParent;
	public GameObject camButton;
	public ShareType shareType = ShareType.None;
	
	public Camera[] uiCameras;
	
	void OnEnable() {
	}
	
	void TabSwitch() {
		if(_isShareMenuOn) ToggleShareMenu();
		pcd.ClosePreview();
	}

	// Use this for initialization
	void Awake() {
		SocialFacebook.FacebookSuccessEvent += EndActivityView;
		SocialFacebook.FacebookFailEvent += EndActivityView;
		SocialTwitter.TwitterSuccessEvent += EndActivityView;
		SocialTwitter.TwitterFailEvent += EndActivityView;
		
		SocialSave.SaveSuccessEvent += EndActivityView;
		
		UI_ButtonActions.SwitchedTabsEvent += TabSwitch;
		
		// The preview-shown event calls ToggleCameras, so pcd decides when the UI cameras come
		// back after TakePhoto turns them off.
		pcd.photoPreviewShown += ToggleCameras;
		pcd.PositionPreviewFromTopAndScale(0,1);
			
	}
	
	void OnDestroy() {
		pcd.ClosePreview();
		SocialFacebook.FacebookSuccessEvent -= EndActivityView;
		SocialFacebook.FacebookFailEvent -= EndActivityView;
		SocialTwitter.TwitterSuccessEvent -= EndActivityView;
		SocialTwitter.TwitterFailEvent -= EndActivityView;
		
		SocialSave.SaveSuccessEvent -= EndActivityView;
		
		UI_ButtonActions.SwitchedTabsEvent -= TabSwitch;
		pcd.photoPreviewShown -= ToggleCameras;
	}
		
	void OnPress(bool isPressed) {
		if(!isPressed) {
			if(transform.name=="Button - Camera") {
				ToggleShareMenu();
				TakePhoto();
				return;
			}
			
			if(transform.name=="Button - 5 - Retake") {
				ToggleShareMenu();
				pcd.ClosePreview();
				EtceteraAndroid.hideProgressDialog();
				return;
			}

			// Any other button name shares through CanSharePhoto; ShareType.None matches no case
			// and does nothing.
			StartCoroutine(CanSharePhoto());
		}
	}
	
	void ToggleShareMenu() {
		if(!_isShareMenuOn) {
			camButton.SetActive(false);
			shareMenuParent.SetActive(true);
		}
		else {
			shareMenuParent.SetActive(false);
			camButton.SetActive(true);
		}
		_isShareMenuOn = !_isShareMenuOn;
		Debug.Log ("switched share to " + _isShareMenuOn);
	}
	
	void TakePhoto() {
		ToggleCameras(false);
		pcd.TakePhoto();
	}
	
	void ToggleCameras(bool turnOn = true) {
		foreach(Camera uiCamera in uiCameras) uiCamera.enabled = turnOn;
	}
	
	IEnumerator CanSharePhoto() {
		switch(shareType) {
		case ShareType.Facebook:
			Metrics.Event("decide_fb_share_event");
			EtceteraAndroid.showProgressDialog(string.Empty,"Uploading photo..");
			yield return new WaitForEndOfFrame();
			// EndActivityView hides this dialog once Facebook or Twitter raises its success or
			// fail event.
			SocialFacebook.PostScreenshot(waitForOutcome:true);
			break;
		case ShareType.Twitter:
			Metrics.Event("decide_twitter_share_event");
			EtceteraAndroid.showProgressDialog(string.Empty,"Uploading photo..");
			yield return new WaitForEndOfFrame();
			SocialTwitter.PostScreenshot(waitForOutcome:true);
			break;
		case ShareType.Email:
			Metrics.Event("decide_email_share_event");
			// Email shows no progress dialog, and no email event is subscribed.
			SocialEmail.PostScreenshot(waitForOutcome:true);
			break;
		case ShareType.Save:
			Metrics.Event("decide_save_share_event");
			// Save shows a timed 1.5 second dialog with the UI cameras off, restores them, and
			// only then saves.
			yield return StartCoroutine(FakeActivityView());
			SocialSave.PostScreenshot(waitForOutcome:true);
			break;
		}
	}

	IEnumerator FakeActivityView () {
		ToggleCameras(false);
		EtceteraAndroid.showProgressDialog(string.Empty,"Saving photo..");
		yield return new WaitForSeconds(1.5f);
		EtceteraAndroid.hideProgressDialog();
		ToggleCameras();
	}

	void EndActivityView() {
		EtceteraAndroid.hideProgressDialog();
	}
}
