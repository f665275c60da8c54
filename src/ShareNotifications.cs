/*
 * Hides the Android progress dialog when any Facebook or Twitter post or login reports success or
 * failure, when the email composer reports back, or when a save succeeds. The handler is added in
 * OnEnable and removed in OnDisable, so the static events hold it only while this component is
 * enabled.
 */
using UnityEngine;

public class ShareNotifications : MonoBehaviour {

	private void OnEnable()
	{
		// Facebook
		SocialFacebook.FacebookSuccessEvent += HideActivityView;
		SocialFacebook.FacebookFailEvent += HideActivityView;
		SocialFacebook.FacebookLoginFailEvent += HideActivityView;
		SocialFacebook.FacebookLoginSuccessEvent += HideActivityView;
		
		// Twitter
		SocialTwitter.TwitterSuccessEvent += HideActivityView;
		SocialTwitter.TwitterFailEvent += HideActivityView;
		SocialTwitter.TwitterLoginFailEvent += HideActivityView;
		SocialTwitter.TwitterLoginSuccessEvent += HideActivityView;
		
		// Email
		SocialEmail.EmailComposerEvent += HideActivityView;
		
		// Save
		SocialSave.SaveSuccessEvent += HideActivityView;		
	}
	
	/// <summary>
	/// Must remove exactly the handlers added in OnEnable; a missed one would keep firing on the
	/// disabled object.
	/// </summary>
	private void OnDisable()
	{
		// Facebook
		SocialFacebook.FacebookSuccessEvent -= HideActivityView;
		SocialFacebook.FacebookFailEvent -= HideActivityView;
		SocialFacebook.FacebookLoginFailEvent -= HideActivityView;
		SocialFacebook.FacebookLoginSuccessEvent -= HideActivityView;
		
		// Twitter
		SocialTwitter.TwitterSuccessEvent -= HideActivityView;
		SocialTwitter.TwitterFailEvent -= HideActivityView;
		SocialTwitter.TwitterLoginFailEvent -= HideActivityView;
		SocialTwitter.TwitterLoginSuccessEvent -= HideActivityView;
		
		// Email
		SocialEmail.EmailComposerEvent -= HideActivityView;
		
		// Save
		SocialSave.SaveSuccessEvent -= HideActivityView;
	}
	
	private void HideActivityView()
	{
		Debug.Log("Done sharing...");
		EtceteraAndroid.hideProgressDialog();
	}
}
