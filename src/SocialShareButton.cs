/*
 * On button release, acts on the captured photo according to shareType. It logs a metric and posts
 * to Facebook, Twitter, email or save, showing a progress dialog for Facebook and Save. Close
 * returns to the bottom menu, closes the preview and resets each share message. CanSharePhoto runs
 * the same dispatch without dialogs and unsubscribes itself from photoPreviewShown.
 */
using UnityEngine;
using System.Collections;

public class SocialShareButton : MonoBehaviour {
	
	public enum ShareType
	{ 
		Facebook,
		Twitter,
		Email,
		Save,
		Close
	};
	public ShareType shareType = ShareType.Close;
	
	public Camera[] uiCameras;
	
	[SerializeField]
	private GameObject bottomMenu;
	[SerializeField]
	private GameObject shareMenu;
	public MOSPhotoCamera screenshotManager;
	
	IEnumerator OnPress(bool isPressed)
	{
		// The press-down event exits at once; all work happens on release.
		if(isPressed) 
		{
			yield break;
		}
		
		switch(shareType)
		{
			case ShareType.Close:
				NGUITools.SetActive(shareMenu, false);
				NGUITools.SetActive(bottomMenu, true);
				screenshotManager.ClosePreview();
				SocialFacebook.Instance.ReinitShareMessage();
				SocialEmail.Instance.ReinitShareMessage();
				SocialTwitter.Instance.ReinitShareMessage();
				break;
			case ShareType.Facebook:
				Metrics.Event("interact_fb_share_event");
				EtceteraAndroid.showProgressDialog(string.Empty, "Uploading photo..");
				// The post starts one frame after the dialog is shown. Save waits a full second
				// instead.
				yield return null;
				SocialFacebook.PostScreenshot(false);
				break;
			case ShareType.Twitter:
				Metrics.Event("interact_twitter_share_event");
				SocialTwitter.PostScreenshot(false);
				break;
			case ShareType.Email:
				Metrics.Event("interact_email_share_event");
				SocialEmail.PostScreenshot(false);
				break;
			case ShareType.Save:
				EtceteraAndroid.showProgressDialog(string.Empty, "Saving photo..");
				yield return new WaitForSeconds(1.0f);
				Metrics.Event("interact_save_share_event");
				SocialSave.PostScreenshot(true);
				break;
		}
	}
	
	/// <summary>
	/// Does nothing beyond yielding one frame.
	/// </summary>
	IEnumerator OnClick()
	{

		yield return null;
	}
	
	void CanSharePhoto()
	{		
		switch(shareType)
		{
			case ShareType.Facebook:
				Metrics.Event("interact_fb_share_event");							
				SocialFacebook.PostScreenshot(false);
				break;
			case ShareType.Twitter:
				Metrics.Event("interact_twitter_share_event");
				SocialTwitter.PostScreenshot(false);
				break;
			case ShareType.Email:
				Debug.Log("Emailing...");
				Metrics.Event("interact_email_share_event");
				SocialEmail.PostScreenshot(false);
				break;
			case ShareType.Save:
				Metrics.Event("interact_save_share_event");
				SocialSave.PostScreenshot(true);
				break;
			case ShareType.Close:
				Metrics.Event("interact_save_share_event");
				break;
		}
		
		// Removes itself after running, so one subscription gives one share.
		screenshotManager.photoPreviewShown -= CanSharePhoto;
	}
}
