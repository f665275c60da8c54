/*
 * Shows a star on a button while a per-feature PlayerPrefs flag equals 1, and clears the flag when
 * the star is pressed.
 */
using UnityEngine;

public class UI_StarNewItem : MonoBehaviour {
	
	public enum Feature {CREST_BURN, PHOTO_FILTER}
	
	public GameObject star;
	public Feature featureName;
	private string featureString = string.Empty;
	
	void Start () {
		switch(featureName) {
		case Feature.CREST_BURN:
			featureString = "CrestBurn";
			break;
		case Feature.PHOTO_FILTER:
			featureString = "PhotoFilter";
			break;
		}
		
		// The key is the feature string plus StillNew, so CREST_BURN reads CrestBurnStillNew; a
		// missing key counts as 0 and hides the star.
		if(PlayerPrefs.GetInt(featureString + "StillNew",0)==1) {
			star.SetActive(true);
		}
		else {
			star.SetActive(false);
		}
	}
	
	void OnEnable() {
		print("checking for new items");
		if(PlayerPrefs.GetInt(featureString + "StillNew",0)==1) {
			star.SetActive(true);
		}
		else {
			star.SetActive(false);
		}
	}
	
	void OnPress(bool isPressed) {
		// Clearing the flag leaves the star visible until the next enable.
		if(!isPressed) {
			print("TURN OFF STAR");
			if(star.activeSelf) {
				PlayerPrefs.SetInt(featureString + "StillNew",0); //set the star as 'not new' if the user clicked on it.
				PlayerPrefs.Save();
			}
		}
	}
}
