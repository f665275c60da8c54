/*
 * Facebook share target: a single Instance keeps the message. PostScreenshot hands the Facebook
 * network and its four events to Share, which raises the login events only when a login is needed.
 */
using System;

public class SocialFacebook : SocialShare {
	
	public static readonly SocialFacebook Instance = new SocialFacebook();
	
	public static event Action FacebookSuccessEvent;
	public static event Action FacebookFailEvent;
	public static event Action FacebookLoginSuccessEvent;
	public static event Action FacebookLoginFailEvent;
	
	SocialFacebook() : base("Check out my pic") {
	}
	
	public static void PostScreenshot(bool waitForOutcome) {
		Instance.Share(SocialNetwork.Facebook, FacebookLoginSuccessEvent, FacebookLoginFailEvent, FacebookSuccessEvent, FacebookFailEvent);
	}
}
