using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Shares the capture by email: the OS composer opens with the subject, the message and the
/// capture attached.
/// </summary>
public class SocialEmail : SocialShare {
	
	private const string defaultSubject = "My pic";
	
	public static readonly SocialEmail Instance = new SocialEmail();
	
	public static event Action EmailComposerEvent;
	
	public string shareSubject = defaultSubject;
	
	SocialEmail() : base("Check out my pic") {
	}
	
	public void UpdateShareMessage(string subject, string body) {
		shareSubject = subject;
		UpdateShareMessage(body);
	}
	
	public override void ReinitShareMessage() {
		shareSubject = defaultSubject;
		base.ReinitShareMessage();
	}
	
	public static void PostScreenshot(bool waitForOutcome) {
		string capture = CaptureScreen(Path.Combine(Application.persistentDataPath, "email.png"));
		EtceteraAndroid.showEmailComposer("", Instance.shareSubject, Instance.shareMessage, false, capture);
		Raise(EmailComposerEvent);
	}
}
