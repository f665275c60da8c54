using UnityEngine;

/// <summary>
/// Lives on the persistent object named "GeofenceUnlockManager": entering its region unlocks the
/// Scout Ship interior. A search that was left on resumes at start.
/// </summary>
public class GeofenceUnlockManager : MonoBehaviour {
	
	public float latitude;
	public float longitude;
	public float radiusInMeters = 500;
	
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
	
	void Start() {
		if(PlayerPrefs.GetInt("GPSTracking", 0) == 1)
			StartGeofenceSearch();
	}
	
	public void StartGeofenceSearch() {
		GeofenceManager.Instance.StartMonitoring(latitude, longitude, radiusInMeters, EnteredRegion);
	}
	
	void EnteredRegion() {
		Unlocks.ScoutShipInterior = true;
	}
}
