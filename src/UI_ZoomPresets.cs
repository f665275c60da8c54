/*
 * Switches the voting map between a nation view with a fixed center per build and a close view
 * near the device location. In the editor, or when the GPS service is not ready, it hides itself
 * instead.
 */
using UnityEngine;
using System.Collections;

public class UI_ZoomPresets : MonoBehaviour {
	public VotingMap vmap;
	// Use this for initialization
	IEnumerator Start () {
		while(!vmap.gpsPopup.serviceStatusIsReady) yield return null;
		if(Application.isEditor || !vmap.gpsPopup.serviceReady) {
			print ("NONE");
			gameObject.SetActive(false);
		}
	}
		
	void OnActivate (bool isChecked) {
		if(vmap.map==null) return;
		if(isChecked) {
			Debug.Log ("NATION VIEW");
			if(Initialization.IsCanadaBuild) {
				vmap.map.CenterWGS84 = new double[]{-95.097656,60.413852};
				StartCoroutine(ZoomToPreset(3.3f));
			}
			else {
				vmap.map.CenterWGS84 = new double[]{-98.217773,38.582526};
				StartCoroutine(ZoomToPreset(3.9f));
			}
		}
		else {
			StartCoroutine(ZoomToPreset(15));
			Debug.Log ("LOCATION VIEW");
		}
	}
	
	/// <summary>
	/// Zooming in steps by 4 each frame, may overshoot, and then recenters on the last device
	/// location, longitude first. Zooming out steps by -2 within a single frame.
	/// </summary>
	IEnumerator ZoomToPreset(float targetZoom) {
		if(vmap.map.CurrentZoom<targetZoom) {
			while(vmap.map.CurrentZoom<targetZoom) {
				vmap.map.Zoom(4);
				yield return null;
			}
			if(!Application.isEditor && Input.location.isEnabledByUser) {
				vmap.map.CenterWGS84 = new double[]{Input.location.lastData.longitude,Input.location.lastData.latitude};
			}
		}
		else {
			while(vmap.map.CurrentZoom>targetZoom) {
				vmap.map.Zoom(-2);
			}
		}
	}
}
