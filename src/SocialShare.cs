using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Shared by the share targets: a message that the photo screens can change and reset, and the
/// capture of the screen that is posted with it.
/// </summary>
public class SocialShare {
	
	private readonly string defaultMessage;
	public string shareMessage;
	
	protected SocialShare(string defaultMessage) {
		this.defaultMessage = defaultMessage;
		shareMessage = defaultMessage;
	}
	
	public void UpdateShareMessage(string message) {
		shareMessage = message;
	}
	
	public virtual void ReinitShareMessage() {
		shareMessage = defaultMessage;
	}
	
	/// <summary>
	/// The screen as it is now, to a PNG file; returns its path.
	/// </summary>
	protected static string CaptureScreen(string path) {
		Application.CaptureScreenshot(path);
		return path;
	}
	
	/// <summary>
	/// Logs in first if needed, then posts the capture with the message; each answer of the network
	/// raises its event. The stand-in network answers at once, so the outcome is in before this
	/// returns whether or not the caller waits for it.
	/// </summary>
	protected void Share(SocialNetwork network, Action loginSuccess, Action loginFail, Action success, Action fail) {
		if(!network.loggedIn) {
			if(!network.Login()) {
				Raise(loginFail);
				return;
			}
			Raise(loginSuccess);
		}
		string capture = CaptureScreen(Path.Combine(Application.persistentDataPath, "share.png"));
		Raise(network.Post(shareMessage, capture) ? success : fail);
	}
	
	protected static void Raise(Action handlers) {
		if(handlers != null) handlers();
	}
}
