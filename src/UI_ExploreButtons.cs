/*
 * Acts when its checkbox turns on and picks its behaviour from this object's name. Gallery and
 * video hide the scout ship views and open URL in the shared web view. Scout ship closes the web
 * view and shows its camera only if the unlock is offered and owned, otherwise a popup.
 */
using UnityEngine;

public class UI_ExploreButtons : MonoBehaviour {
	public string URL;
	[SerializeField] GameObject ScoutShipCamera;
	[SerializeField] GameObject ScoutShipPopup;
	
	public UI_WebViewManager webView;
	
	void OnPress(bool isPressed) {
		if(!isPressed) {
			
		}
	}
		
	/// <summary>
	/// Unchecking does nothing, and so does a name that matches none of the three branches.
	/// </summary>
	void OnActivate (bool isChecked) {
		if(isChecked) {
			if(transform.name == "Button - Gallery"){
				Debug.Log (URL);
				LoadingScreen.Instance.content.SetActive(true);
				ScoutShipCamera.SetActive(false);
				ScoutShipPopup.SetActive(false);
				webView.showViewWithURL(URL);
				
				Metrics.Event("explore_gallery_event");
			}

			if(transform.name == "Button - Video"){
				Debug.Log (URL);
				LoadingScreen.Instance.content.SetActive(true);
				ScoutShipCamera.SetActive(false);
				ScoutShipPopup.SetActive(false);
				webView.showViewWithURL(URL);
				
				Metrics.Event("explore_video-event");
			}

			if(transform.name == "Button - ScoutShip"){
				webView.Hide();
				LoadingScreen.Instance.content.SetActive(false);
				if(Unlocks.isUnlockAvailable("ScoutShipInterior") && Unlocks.ScoutShipInterior) {
					print("both true: " + Unlocks.isUnlockAvailable("ScoutShipInterior") + " " + Unlocks.ScoutShipInterior);
					ScoutShipCamera.SetActive (true);
				}
				else {
					ScoutShipPopup.SetActive(true);
				}
				Debug.Log("ScoutShip Available " + Unlocks.NumberOfShipsUnlocked());
			}
		}
	}
}
