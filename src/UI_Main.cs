/*
 * Drives the main menu start-up. It scales the background to screen height and waits on the legal
 * popup, then, when online, on the geofence prompt. Only after both does it fade in the menu and
 * clear the disabled flags checked by this class, UI_MenuButton and Countdown. AgreedToLegal,
 * EnableGPSTracking and DisableGPSTracking are the callbacks that release the waits in Start.
 */
using UnityEngine;
using System.Collections;

public class UI_Main : MonoBehaviour {
	
	/// <summary>
	/// Static and checked by UI_MenuButton too, so no button acts while a popup is open; set when a
	/// popup opens and cleared by DismissedPopup or the menu button's popup actions.
	/// </summary>
	public static bool popupActive = false;
	
	public GameObject popup;
	public UILabel popupLabel;
	public GameObject[] popupButtons;
	
	public GameObject legalPopup;
	
	public Transform contentContainer;
	public Transform[] countdownContainers;
	
	public UIStretch stretch;
	public UITexture bgTex;
	public Texture androidBG;
	
	public Transform mos_key;
	public GameObject settingsContainer;
	public UIWidget settingsButton;
	
	public GameObject GeofencePopup;
	
	public UI_Fade[] fadedObjs;

	private bool gpsClickedThru = false;
	private bool legalClickedThru = false;
	
	private bool disabledPopups = true;
	
	IEnumerator Start() {
		// In the editor both gates start passed, so the start-up waits below return at once.
		if( (PlayerPrefs.GetInt("DidDismissGeofencePopup", 0)==1) || Application.isEditor)
			gpsClickedThru = true;
		if( (PlayerPrefs.GetInt("LegalAgreed", 0)==1) || Application.isEditor)
			legalClickedThru = true;
		
		bgTex.mainTexture = androidBG;
		// Scale that fits the texture to screen height: a 720-pixel texture on a 1080-pixel screen
		// gives 1.5, so a 1280-wide texture becomes 1920 wide.
		float heightScale = (float)Screen.height/androidBG.height;
		float scaledWidth = androidBG.width*heightScale;
		
		transform.localScale = new Vector3(scaledWidth, Screen.height, 1);
		
		contentContainer.localScale = Vector2.one*heightScale;
		countdownContainers[0].localScale = Vector2.one*heightScale;
		
		
		EtceteraAndroid.askForReview(5, 24, 24, "Rate Man of Steel", "Are you enjoying the Man of Steel Experience? Please take a moment to rate this app.", false);
		
		if(PlayerPrefs.GetInt("AgreedToLegal", 0)==0) {
			legalPopup.SetActive(true);
			while(!legalClickedThru) {
				yield return null;
			}
			PlayerPrefs.SetInt("AgreedToLegal", 1);
			PlayerPrefs.Save();	
		}
		
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			yield return new WaitForSeconds(1.5f);
			
			GameObject gfm = GameObject.Find ("GeofenceUnlockManager");
			
			if(gfm != null) {
				
				if(!gpsClickedThru) {
					GeofencePopup.SetActive(true);
					// The dismissal is stored as soon as the popup opens, so it is offered at most
					// once even if the app closes before an answer.
					PlayerPrefs.SetInt("DidDismissGeofencePopup", 1);
				} else {
					Debug.Log("Already showed popup");
				}
				
				
			} else {
				Debug.Log("GFM not found");
				// Without the manager there is no prompt to answer.
				gpsClickedThru = true;
			}
			
			// Ends once EnableGPSTracking or DisableGPSTracking runs. Offline, this whole step is
			// skipped.
			while(!gpsClickedThru)
				yield return null;
		}
		
		for(int i = 0; i < fadedObjs.Length; i++) 
			StartCoroutine(fadedObjs[i].FadeUI(true, true));
		
		float speed = 1f;
		float tParam = 0;
		// With speed 1 the settings button fades in over about one second of frame time.
		while(tParam < 1f) {
			tParam += Time.deltaTime*speed;
			
			settingsButton.alpha = Mathf.Lerp(0, 1, tParam);
		
			yield return null;
		}
	
		if(Screen.height < 600)
			settingsContainer.transform.localScale = Vector3.one * 0.8f;
		
		settingsContainer.SetActive(true);
		
		// Cleared last, so no menu button or popup reacts to input until the fade-in has finished.
		disabledPopups = false;
		UI_MenuButton.disabledButtons = false;
		Countdown.disabledPopups = false;
	}
	
	public void FadeOnSettingsPress(bool makeVisible) {
		for(int i = 0; i < fadedObjs.Length; i++) {
			StartCoroutine(fadedObjs[i].FadeUI(makeVisible, false));
		}
	}
	
	public void OnPress(bool isPressed)
	{
		
		if(!isPressed && !disabledPopups && !popupActive) {
			
			// Before the unlock is available, the popup explains the requirement, with different
			// text and buttons if it is already earned. After that date, an unearned unlock shows
			// how to earn it, and an earned one loads Explore.
			if(!Unlocks.isUnlockAvailable("ScoutShipInterior")) {
				print("NOT YET AT DATE");
				if(!Unlocks.ScoutShipInterior) {
					popupLabel.text = "Activate 3 ships at Jalvavia to receive an exclusive look inside the Scout Ship once 'Man of Steel' is in theaters on June 14";
					popup.SetActive(true);
					popupActive = true;
				} else {
					popupLabel.text = "Congratulations - you've activated 3 ships. You will receive an exclusive look inside the Scout Ship once 'Man of Steel' is in theaters on June 14";

					popupButtons[0].SetActive(false);
					popupButtons[1].SetActive(true);
					
					popup.SetActive(true);
					popupActive = true;
				}
					
			} else if (!Unlocks.ScoutShipInterior){
				popupLabel.text = "Visit Jalvavia and use GPS validation or activate 3 ships by scanning 'Man of Steel' signs to receive an exclusive look inside the Scout Ship.";
				popup.SetActive(true);
				popupActive = true;
			} else {
				print("PAST DATE");
				// A UI_MenuButton is added at runtime to reuse its loading sequence for the
				// Explore scene.
				UI_MenuButton menuButton = gameObject.AddComponent<UI_MenuButton>();
				menuButton.sceneToLoad = "Explore";
				
				StartCoroutine(menuButton.LoadWithLoadingScreen());
			}
		}
	}
	
	public void EnableGPSTracking() {
		gpsClickedThru = true;
		
		print("Enableing GPS");
		
		Metrics.Event("GPS_enabled_event");
		
		PlayerPrefs.SetInt("GPSTracking", 1);
		PlayerPrefs.Save();
	}
	
	public void DisableGPSTracking() {
		GeofenceManager.Instance.StopMonitoring();
		
		gpsClickedThru = true;
		
		print("Disableing GPS");
		
		Metrics.Event("GPS_disabled_event");
		
		PlayerPrefs.SetInt("GPSTracking", 0);
		PlayerPrefs.Save();
	}
	
	public void AgreedToLegal() {
		legalClickedThru = true;
	}

	
	public void DismissedPopup() {
		Debug.Log ("DISMISS MAIN");
		popupActive = false;
	}
	
}
