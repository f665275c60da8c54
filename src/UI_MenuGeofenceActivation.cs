/*
 * Starts the geofence unlock manager's search when chosen and hides this menu. If no object named
 * GeofenceUnlockManager existed at start, the choice does nothing.
 */
using UnityEngine;

public class UI_MenuGeofenceActivation : MonoBehaviour {
	
	private GeofenceUnlockManager gum;
	public GameObject root;
	
	void Start() {
		GameObject gumObj = GameObject.Find("GeofenceUnlockManager");
		if(gumObj != null)
			gum = gumObj.GetComponent<GeofenceUnlockManager>();
	}
	
	public void ActivateGeofencing() {
		Debug.Log ("Geofencing selected");
		
		if(gum != null) {
			gum.StartGeofenceSearch();
			
			root.SetActive(false);
		}
	}
}
