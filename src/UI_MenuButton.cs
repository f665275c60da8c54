/*
 * Starts scene loads from menu buttons, ignoring presses until UI_Main clears the static
 * disabledButtons flag and while a popup is active. Most scenes load through
 * LoadWithLoadingScreen: it swaps in regional scene names, gates BlackZero on three unlocked
 * ships, forces and waits for the right orientation, then loads the level. Streaming goes through
 * SceneLoader events. Every instance subscribes, but only those whose scene starts with Interact
 * react, counting finished caches until all scenesToStream are done.
 */
using UnityEngine;
using System.Collections;

public class UI_MenuButton : MonoBehaviour {
	
	public string sceneToLoad;
	public string[] scenesToStream;
	public ShipController.MOSShip shipToLoad = ShipController.MOSShip.None;
	
	public bool jalvavia_gear;
	
	public GameObject internetPopup;
	public GameObject compassPopup;
	public GameObject downloadPopup;
	
	public GPSPopup gps_popup;
	
	/// <summary>
	/// Counts cachingComplete events; StartDownloading waits until it reaches
	/// scenesToStream.Length.
	/// </summary>
	private int _doneStreaming = 0;
	
	/// <summary>
	/// Static and starting true, so every menu button stays inert until UI_Main finishes its
	/// start-up.
	/// </summary>
	public static bool disabledButtons = true;
	
	private float _downloadProgress = 0;
	
	void Start() {
		SceneLoader.Instance.cachingBegan += DownloadStarted;
		SceneLoader.Instance.cachingComplete += DownloadEnded;
		SceneLoader.Instance.progressUpdate += UpdateProgress;
	}
	
	/// <summary>
	/// Without unsubscribing, SceneLoader events would still call this destroyed button's handlers.
	/// </summary>
	void OnDestroy() {
		SceneLoader.Instance.cachingBegan -= DownloadStarted;
		SceneLoader.Instance.cachingComplete -= DownloadEnded;
		SceneLoader.Instance.progressUpdate -= UpdateProgress;
	}
	
	public void OnPress(bool isPressed)
	{

		bool passedGPSCheck = true;
		
		if(!isPressed && !disabledButtons && !UI_Main.popupActive) {
			
			
			
			if(sceneToLoad.StartsWith("Interact") && !passedGPSCheck) {
					
				if(Initialization.IsCanadaBuild) {
					sceneToLoad = "Interact_CANADA";
				}
				
				if(Application.internetReachability == NetworkReachability.NotReachable && PlayerPrefs.GetInt("DownloadedContent", 0) == 0)
					internetPopup.SetActive(true);
				else if(PlayerPrefs.GetInt("DownloadedContent", 0) == 0) {
					downloadPopup.SetActive(true);
					UI_Main.popupActive = true;
				}
				else
					StartCoroutine(LoadThruSceneLoader());
				
			}
			else if(sceneToLoad == "Explore") {
				// Explore needs a connection; offline, only the internet popup appears.
				if(Application.internetReachability == NetworkReachability.NotReachable)
					internetPopup.SetActive(true);
				else
					StartCoroutine(LoadWithLoadingScreen());
				
			} else if(sceneToLoad == "BlackZero"){
				StartCoroutine(LoadWithLoadingScreen());
			} else if(jalvavia_gear) {
				Application.OpenURL("http://retailer.example/manofsteel");
			} else {
				StartCoroutine(LoadWithLoadingScreen());
			}
		}
	}
	
	/// <summary>
	/// Used from a popup: starts the load and clears popupActive so other buttons respond again.
	/// </summary>
	public void LoadShipsFromPopup() {
		StartCoroutine(LoadWithLoadingScreen());
		UI_Main.popupActive = false;
	}
	
	public IEnumerator LoadWithLoadingScreen() {
		
		// Rewriting sceneToLoad changes the field itself, so later loads start from the regional
		// name.
		if(sceneToLoad == "Ships" && Initialization.IsCanadaBuild) {
			sceneToLoad = "Ships_CANADA";	
		} else if(sceneToLoad == "Interact" && Initialization.IsCanadaBuild) {
			sceneToLoad = "Interact_CANADA";
		} else if(sceneToLoad == "Unlock" && Initialization.IsCanadaBuild) {
			sceneToLoad = "Unlock_CANADA";
		}
		
		if(sceneToLoad.StartsWith("Ships") && (shipToLoad != ShipController.MOSShip.None)) {
			PlayerPrefs.SetString("ActiveShip", shipToLoad.ToString());
			PlayerPrefs.Save();
		}
		
		// Leaving the Ships scene for BlackZero with fewer than three ships does nothing. From any
		// other scene, such a request is redirected to Ships.
		if(Application.loadedLevelName.StartsWith("Ships") && sceneToLoad.StartsWith("BlackZero")) {
			if(Unlocks.NumberOfShipsUnlocked() < 3) {
				yield break;
			}
		}
		
		if(sceneToLoad.StartsWith("BlackZero") && Unlocks.NumberOfShipsUnlocked() < 3) {
			sceneToLoad = "Ships";	
		}
		
		
		LoadingScreen.Instance.bg.SetActive(true);
		LoadingScreen.Instance.content.transform.localScale = Vector3.one*150;
		
		yield return null;
		
		int frameCount = 0;
		
		if(sceneToLoad.StartsWith("Interact")) {
			
			Screen.orientation = ScreenOrientation.Portrait;	
			
			LoadingScreen.Instance.content.transform.localScale = Vector3.one*100;
			
			// Waits frame by frame until the screen has the requested shape, so the level never
			// loads in the old orientation.
			while(Screen.width > Screen.height) {
				Debug.Log ("Still the wrong resolution for " + (++frameCount) + " frames");
				
				yield return null;
			}
		} else {
			
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			
			while(Screen.width < Screen.height) {
				Debug.Log ("Still the wrong resolution for " + (++frameCount) + " frames");
				
				yield return null;
			}
		}
		
		yield return new WaitForEndOfFrame();
		
		LoadingScreen.Instance.content.SetActive(true);
		
		yield return null;
		
		// The metric uses the final scene name, for example Ships_CANADA_launched_event.
		Metrics.Event(sceneToLoad+"_launched_event");
		
		print (sceneToLoad);
		Application.LoadLevel(sceneToLoad);
	
	}
	
	
	public void StreamWithLoadingScreen() {
		UI_Main.popupActive = false;
		
		if(sceneToLoad.StartsWith("Interact")) {
			// Only Interact scenes are streamed; for others this call only clears popupActive.
			SceneLoader.cacheScene(scenesToStream);
		}
	}
	
	private void DownloadStarted() {
		if(sceneToLoad.StartsWith("Interact"))
			StartCoroutine(StartDownloading());
	}
	
	private void DownloadEnded() {
		
		if(sceneToLoad.StartsWith("Interact")) {
			
			_doneStreaming++;
			
			// Progress is shown as finished over total scene count, for example 2 of 3.
			LoadingScreen.Instance.SetProgressLabel(_doneStreaming, scenesToStream.Length);
			
			Debug.Log("Another scene completed: " + _doneStreaming);
		}
		
	}
	
	private void UpdateProgress(float prog) {
		
		_downloadProgress = prog;
		
		
		
	}
	
	IEnumerator StartDownloading() {
		Debug.Log("CALLED FROM " + sceneToLoad);
		LoadingScreen.Instance.bg.SetActive(true);
		
		yield return null;
		
		if(sceneToLoad.StartsWith("Interact")) {
			
			Screen.orientation = ScreenOrientation.Portrait;	
			
			Debug.Log("From loading: " + Screen.width + " " + Screen.height);
			
			LoadingScreen.Instance.content.transform.localScale = Vector3.one*100;
		}
		
		yield return new WaitForEndOfFrame();
		
		LoadingScreen.Instance.content.SetActive(true);
		LoadingScreen.Instance.progressLabel.gameObject.SetActive(true);
		
		yield return null;
		
		
		// Keeps the loading animation playing until every listed scene reports cached, then
		// records DownloadedContent before handing the load to SceneLoader.
		while(_doneStreaming < scenesToStream.Length) {
			if(!LoadingScreen.Instance.content.animation.isPlaying) {
				LoadingScreen.Instance.content.animation.Play();
			}
			yield return null;
		}
		
		PlayerPrefs.SetInt("DownloadedContent", 1);
		PlayerPrefs.Save();
		
		SceneLoader.loadScene(new string[]{sceneToLoad});
		
		yield return null;
		
	}
	
	/// <summary>
	/// Like LoadWithLoadingScreen, but it hands the load to SceneLoader and does not wait for the
	/// orientation to settle.
	/// </summary>
	IEnumerator LoadThruSceneLoader() {
		
		LoadingScreen.Instance.bg.SetActive(true);
		
		yield return null;
		
		if(sceneToLoad.StartsWith("Interact")) {
			
			Screen.orientation = ScreenOrientation.Portrait;	
			
			Debug.Log("From loading: " + Screen.width + " " + Screen.height);
			
			LoadingScreen.Instance.content.transform.localScale = Vector3.one*100;
		}
		
		yield return new WaitForEndOfFrame();
		
		LoadingScreen.Instance.content.SetActive(true);
		
		yield return null;
		
		SceneLoader.loadScene(new string[]{sceneToLoad});
		
		
	}

}
