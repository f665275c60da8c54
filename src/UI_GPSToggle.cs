/*
 * Animates a GPS on/off slider and stops geofence monitoring when it lands on off. The state field
 * holds the value the next press applies. Start slides to the current monitoring state and the
 * coroutine then flips state, so with monitoring on, state ends false and the next press slides to
 * off.
 */
using UnityEngine;
using System.Collections;

public class UI_GPSToggle : MonoBehaviour
{
	
	public GameObject popup;
	public UIWidget[] labels;
	float[] targetValue;
	public bool state;
	
	
	// Use this for initialization
	void Start () {
		state = GeofenceManager.Instance.isMonitoring;
		targetValue = new float[2];
		
		targetValue[0] = -2;
		targetValue[1] = 46;
		
		StartCoroutine(ToggleGPSSlider(GeofenceManager.Instance.isMonitoring, false));
	}
	
	void OnPress(bool isPressed)
	{
		if(!isPressed)
			StartCoroutine(ToggleGPSSlider(state, true));
	}
	
	public IEnumerator ToggleGPSSlider(bool isOn, bool showPopup) {
		
		float speed = 1f;
		float tParam = 0;
		int index = isOn ? 0 : 1;
		while(tParam < 1f) {
			// At 60 fps tParam grows by about 0.17 per frame, so the eased slide ends in about six
			// frames. Lerp clamps t, so the last frame lands exactly on the target.
			tParam += Time.deltaTime*speed*10;
			
			transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, targetValue[index], tParam), transform.localPosition.y, 0);
			
			yield return null;
		}
		labels[index].alpha = 1;
		labels[1-index].alpha = 0;
		
		
		index = 1-index;
		
		// Only a press that turns GPS on shows the popup. The Start slide passes false, so it
		// never does.
		if(isOn && showPopup) {
			popup.SetActive(true);
		} else if(!isOn) {
			
			print("Disableing GPS 1");
			GeofenceManager.Instance.StopMonitoring();
			
			PlayerPrefs.SetInt("GPSTracking", 0);
			PlayerPrefs.Save();
		}
		
		state = !state;
	}
	
	public void DisableGPSTracking() {
		print("Disableing GPS 2");
		GeofenceManager.Instance.StopMonitoring();
		PlayerPrefs.SetInt("GPSTracking", 0);
		PlayerPrefs.Save();
		
		if(gameObject.activeSelf)
			StartCoroutine(ToggleGPSSlider(false, true));
	}
	
}
