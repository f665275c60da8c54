/*
 * Runs the settings side menu. A press slides the menu and its extensions in or out, fades the
 * main content and toggles the command key. OpenDialog animates the About, Legal and Settings
 * buttons and shows one panel at a time. Dialogs are chosen by the pressing button's object name,
 * so the names in settingsButtons must match the switch cases.
 */
using UnityEngine;
using System.Collections;

public class UI_SideMenu : MonoBehaviour {
	
	public float show_value;
	public Transform pageContainer;
	
	public UI_SideMenuExt[] extensions;
	
	public GameObject[][] doubleArray;
	public GameObject[] settingsContents;
	
	public UI_GPSToggle gpsToggle;
	private bool gpsWaitingToBeEnabled = false;
	
	private bool[] targetVisibility;
	
	public GameObject commandKey;
	
	public Transform[] settingsButtons;
	private bool[] settingsButtonStates;
	
	private bool _menuHidden;
	private bool gpsToggleState;
	
	[HideInInspector]
	public bool disableButtons;
	
	public UI_Main mainMenuUI;
	
	void Start() {
		_menuHidden = true;
		
		disableButtons = false;
		if(PlayerPrefs.GetInt("GPSTracking", 0) == 1) {			
			gpsToggleState = true;
		}
		
		// Wide screens push the menu 30% further, so 500 becomes 650. Narrow ones use a fixed
		// -600, and widths from 900 to 1024 keep the inspector value.
		if(Screen.width > 1024)
			show_value *= 1.3f;
		else if(Screen.width < 900)
			show_value = -600;
		
		targetVisibility = new bool[3];
		for(int i = 0; i < targetVisibility.Length; i++) {
			targetVisibility[i] = false;	
		}
		
		settingsButtonStates = new bool[3];
		settingsButtonStates[0] = false;
		settingsButtonStates[1] = false;
		settingsButtonStates[2] = false;
		
		if(Initialization.IsCanadaBuild) {
			trackerLink.URL = "http://cdn.partner.example/superman-canada-tracker-redirect.html";
		} else {
			trackerLink.URL = "http://cdn.partner.example/superman-tracker-redirect.html"; 
		}
	}
	
	public UI_ButtonOpenURL trackerLink;
	
	void OnPress(bool isPressed)
	{

		if(!isPressed) {
			// _menuHidden is read before it flips below, so a hidden menu slides out to show_value
			// and fades the main content out.
			StartCoroutine(LockMenu(_menuHidden));
			mainMenuUI.FadeOnSettingsPress(!_menuHidden);
			commandKey.SetActive(!_menuHidden);
			
			// When closing, an open About or Legal panel is toggled shut by calling its dialog
			// again. The loop stops before index 2, which is handled next.
			if(!_menuHidden) {
				
				for(int i = 0; i < (settingsButtonStates.Length-1); i++) {
				
					if(settingsButtonStates[i]) {
						OpenDialog(settingsButtons[i].name);
					}
				}
				
			}
			// Opens the Settings panel whenever it is not already open, on opening and on closing
			// the menu alike.
			if(!settingsButtonStates[2]) {
				OpenDialog(settingsButtons[2].name);
			}
			
			_menuHidden = !_menuHidden;
		}
	}
	
	
	private IEnumerator LockMenu(bool showMenu) {
		float endValue = showMenu ? show_value : 0;
		
		float speed = 0.05f;
		float tParam = 0;
		
		foreach(UI_SideMenuExt ext in extensions) {
			ext.Slide(showMenu, endValue);	
		}
		
		// Fixed 0.05 steps make the slide take about 20 frames regardless of frame time. Lerping
		// from the current position eases it out.
		while(tParam < 1f) {
			tParam += speed;
			
			transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, endValue, tParam), 0, 0);
			
			yield return null;
		}
	}
	
	public void OpenDialog(string button) {
		StartCoroutine(AnimateOpenDialog(button));
	}
	
	private IEnumerator AnimateOpenDialog(string button) {
		
		
		// Blocks UI_SettingsButton presses until the animation ends.
		disableButtons = true;
		
		float speed = 1f;
		float tParam = 0;
		
		float[] targetValue = new float[2];
		
		switch(button) {
		
		case "Button - About":
			
			// Closing About (state true) returns Legal and Settings to -100 and -200. Opening it
			// pushes them to -300 and -400 to make room for its panel.
			targetValue[0] = settingsButtonStates[0] ? -100 : -300;
			targetValue[1] = settingsButtonStates[0] ? -200 : -400;
			
			targetVisibility[0] = !targetVisibility[0];
			targetVisibility[1] = false;
			targetVisibility[2] = false;
			
			// Only one panel is open at a time: toggling one clears the other two states.
			settingsButtonStates[0] = !settingsButtonStates[0];
			settingsButtonStates[1] = false;
			settingsButtonStates[2] = false;
				
			settingsContents[0].SetActive(false);
			settingsContents[1].SetActive(false);
			settingsContents[2].SetActive(false);
			
			while(tParam < 1f) {
				// At 4 per second of frame time the buttons settle in about a quarter second, then
				// get snapped to the exact targets.
				tParam += Time.deltaTime*speed*4;
				
				settingsButtons[1].localPosition = new Vector3(settingsButtons[1].localPosition.x, Mathf.Lerp(settingsButtons[1].localPosition.y, targetValue[0], tParam), 0);
				settingsButtons[2].localPosition = new Vector3(settingsButtons[2].localPosition.x, Mathf.Lerp(settingsButtons[2].localPosition.y, targetValue[1], tParam), 0);
				
				yield return null;
			}	
			
			settingsContents[0].SetActive(targetVisibility[0]);
						
			settingsButtons[1].localPosition = new Vector3(settingsButtons[1].localPosition.x, targetValue[0], 0);
			settingsButtons[2].localPosition = new Vector3(settingsButtons[2].localPosition.x, targetValue[1], 0);
			
			break;
			
		case "Button - Legal":
			
			
			print(settingsButtonStates[1]);
			// Legal stays at -100. Settings drops to -400 to make room for the Legal panel and
			// returns to -200 when it closes.
			targetValue[1] = settingsButtonStates[1] ? -200 : -400;
			
			targetVisibility[0] = false;
			targetVisibility[1] = !targetVisibility[1];
			targetVisibility[2] = false;
			
			settingsButtonStates[0] = false;
			settingsButtonStates[1] = !settingsButtonStates[1];
			settingsButtonStates[2] = false;
				
			settingsContents[0].SetActive(false);
			settingsContents[1].SetActive(false);
			settingsContents[2].SetActive(false);
			
			
			while(tParam < 1f) {
				tParam += Time.deltaTime*speed*4;
				
				settingsButtons[1].localPosition = new Vector3(settingsButtons[1].localPosition.x, Mathf.Lerp(settingsButtons[1].localPosition.y, -100, tParam), 0);
				settingsButtons[2].localPosition = new Vector3(settingsButtons[2].localPosition.x, Mathf.Lerp(settingsButtons[2].localPosition.y, targetValue[1], tParam), 0);
				
				yield return null;
			}	
			tParam = 0f;
			
			settingsContents[1].SetActive(targetVisibility[1]);
						
			settingsButtons[1].localPosition = new Vector3(settingsButtons[1].localPosition.x, -100, 0);
			settingsButtons[2].localPosition = new Vector3(settingsButtons[2].localPosition.x, targetValue[1], 0);
			
			break;
			
		case "Button - Settings":
			
			targetVisibility[0] = false;
			targetVisibility[1] = false;
			targetVisibility[2] = !targetVisibility[2];
			
			settingsButtonStates[0] = false;
			settingsButtonStates[1] = false;
			settingsButtonStates[2] = !settingsButtonStates[2];
				
			settingsContents[0].SetActive(false);
			settingsContents[1].SetActive(false);
			settingsContents[2].SetActive(false);
			
			while(tParam < 1f) {
				tParam += Time.deltaTime*speed*4;			
				
				// Restores the default stack 0, -100, -200 whether Settings opens or closes.
				settingsButtons[0].localPosition = new Vector3(settingsButtons[0].localPosition.x, Mathf.Lerp(settingsButtons[0].localPosition.y, 0, tParam), 0);
				settingsButtons[1].localPosition = new Vector3(settingsButtons[1].localPosition.x, Mathf.Lerp(settingsButtons[1].localPosition.y, -100, tParam), 0);
				settingsButtons[2].localPosition = new Vector3(settingsButtons[2].localPosition.x, Mathf.Lerp(settingsButtons[2].localPosition.y, -200, tParam), 0);
				
				yield return null;
			}	
			
			settingsContents[2].SetActive(targetVisibility[2]);
			
			break;
			
			
		}
			

		
		
		
		
		// An unmatched button name falls straight through to here.
		disableButtons = false;
	}
}
