/*
 * On release, opens URL with Application.OpenURL when openInSafari is set or in an in-app web view
 * otherwise, then logs a metrics event chosen by the parent object's name.
 */
using UnityEngine;

public class UI_ButtonOpenURL : MonoBehaviour {
	public string URL;
	public bool openInSafari;
	
	public void OnPress(bool isPressed) {
		if(isPressed == false) {
			Debug.Log ("Opening URL");
			if(openInSafari) {
				Application.OpenURL(URL);
			}
			else {
				EtceteraAndroid.showWebView(URL);
			}
			if(transform.parent.name == "1 - Comic") {
				Metrics.Event ("comic_redeem_event");
			}
			else if(transform.parent.name == "2 - Gear") {
				Metrics.Event ("gear_link_event");
				print("GEAR EVENT");
			}
		}
	}
}
