/*
 * Twitter share target: a single Instance keeps the message. PostScreenshot hands the Twitter
 * network and its four events to Share, which logs in first only when needed.
 */
using System;

public class SocialTwitter : SocialShare {
	
	public static readonly SocialTwitter Instance = new SocialTwitter();
	
	public static event Action TwitterSuccessEvent;
	public static event Action TwitterFailEvent;
	public static event Action TwitterLoginSuccessEvent;
	public static event Action TwitterLoginFailEvent;
	
	SocialTwitter() : base("Check out my pic") {
	}
	
	public static void PostScreenshot(bool waitForOutcome) {
		Instance.Share(SocialNetwork.Twitter, TwitterLoginSuccessEvent, TwitterLoginFailEvent, TwitterSuccessEvent, TwitterFailEvent);
	}
}
