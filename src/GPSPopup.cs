using UnityEngine;

/// <summary>
/// Starts the location service for the map and tells whether it runs once its state is known.
/// </summary>
public class GPSPopup : MonoBehaviour {
	
	public bool serviceStatusIsReady;
	public bool serviceReady;
	
	void Start() {
		Input.location.Start();
		serviceReady = Input.location.status == LocationServiceStatus.Running;
		serviceStatusIsReady = true;
	}
}
