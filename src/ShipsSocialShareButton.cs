/*
 * Handles one share-menu button chosen by shareType on release. Close restores the ship menus,
 * closes the photo preview and resets the share messages, while other types log a metric and post
 * the screenshot through the matching service. OnPress is a coroutine so the Facebook and Save
 * paths can wait after showing a progress dialog. CanSharePhoto posts without dialogs and
 * unsubscribes itself from photoPreviewShown, so it runs once per subscription.
 */
using UnityEngine;
using System.Collections;

public class ShipsSocialShareButton : MonoBehaviour {

	public Camera[]	uiCameras;
	
	[SerializeField] private GameObject bottomMenu;
	[SerializeField] private GameObject shipsMenu;
	[SerializeField] GameObject shareMenu;
	
	public MOSPhotoCamera screenshotManager;
	
	public enum ShareType { Facebook, Twitter, Email, Save, Close }
	
	public ShareType		shareType = ShareType.Close;
	
	IEnumerator OnPress(bool isPressed) {
		
		// Only a release acts; the press half of a tap ends the coroutine at once.
		if(isPressed) yield break;

		switch(shareType) 
		{
			case ShareType.Close:
				NGUITools.SetActive(shareMenu, false);
				NGUITools.SetActive(bottomMenu, true);
				NGUITools.SetActive(shipsMenu, true);
				screenshotManager.ClosePreview();
				SocialFacebook.Instance.ReinitShareMessage();
				SocialEmail.Instance.ReinitShareMessage();
				SocialTwitter.Instance.ReinitShareMessage();
				break;
			case ShareType.Facebook:
				Metrics.Event("interact_fb_share_event");
				EtceteraAndroid.showProgressDialog("","Uploading photo..");
				
				yield return null;
				SocialFacebook.PostScreenshot(false);
				break;
			case ShareType.Twitter:
				Metrics.Event("interact_twitter_share_event");
				SocialTwitter.PostScreenshot(false); break;
			case ShareType.Email:
				Metrics.Event("interact_email_share_event");
				SocialEmail.PostScreenshot(false); break;
			case ShareType.Save:
				EtceteraAndroid.showProgressDialog("","Saving photo..");
				
				// Save waits a full second after its dialog and logs its metric only then, while
				// Facebook waits one frame and Twitter and Email post immediately.
				yield return new WaitForSeconds(1.0f);
				Metrics.Event("interact_save_share_event");
				SocialSave.PostScreenshot(true); break;
			}
	}
	
	IEnumerator OnClick() {
		
		
		yield return null;
	}
	
	void CanSharePhoto() {
		switch(shareType) {
			case ShareType.Facebook: 
				Metrics.Event("interact_fb_share_event");
				SocialFacebook.PostScreenshot(false);
				
				
				break;
			case ShareType.Twitter:
				Metrics.Event("interact_twitter_share_event");
				SocialTwitter.PostScreenshot(false); break;
			case ShareType.Email:
				Debug.Log("Emailing...");
				Metrics.Event("interact_email_share_event");
				SocialEmail.PostScreenshot(false); break;
			case ShareType.Save:
				Metrics.Event("interact_save_share_event");
				SocialSave.PostScreenshot(true); break;
		

			case ShareType.Close: 
				Metrics.Event("interact_save_share_event");
				
				break;
		}
		screenshotManager.photoPreviewShown -= CanSharePhoto;
	}
}
