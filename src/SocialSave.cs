using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Saves the capture into the photo folder, numbered after the photos already there.
/// </summary>
public class SocialSave {
	
	public static event Action SaveSuccessEvent;
	
	public static void PostScreenshot(bool waitForOutcome) {
		string folder = Path.Combine(Application.persistentDataPath, "Photos");
		Directory.CreateDirectory(folder);
		Application.CaptureScreenshot(Path.Combine(folder, "MOS_" + Directory.GetFiles(folder).Length + ".png"));
		if(SaveSuccessEvent != null) SaveSuccessEvent();
	}
}
