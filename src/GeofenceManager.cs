/*
 * Checks the device's last known position against a circle, once a frame, and runs a callback each
 * time the device moves from outside to inside it. StartMonitoring sets the circle only if the
 * location service reports Running right after the start request. Instance, set in Awake, is how
 * other components reach it. Leaving the circle clears the inside flag, so a later entry calls
 * back again.
 */
using UnityEngine;
using System;

/// <summary>
/// Watches the device location against one circular region and calls back when the device comes
/// inside it.
/// </summary>
public class GeofenceManager : MonoBehaviour {
	
	public static GeofenceManager Instance;
	
	public bool isMonitoring;
	
	private float latitude;
	private float longitude;
	private float radius;
	private Action onEnter;
	private bool inside;
	
	void Awake() {
		Instance = this;
	}
	
	public void StartMonitoring(float latitude, float longitude, float radiusInMeters, Action onEnter) {
		Input.location.Start();
		if(Input.location.status != LocationServiceStatus.Running) {
			Debug.Log("Location service is off, not monitoring");
			return;
		}
		
		this.latitude = latitude;
		this.longitude = longitude;
		radius = radiusInMeters;
		this.onEnter = onEnter;
		// Starting outside means a device already in the region triggers the callback on the first
		// Update.
		inside = false;
		isMonitoring = true;
	}
	
	public void StopMonitoring() {
		isMonitoring = false;
	}
	
	void Update() {
		if(!isMonitoring)
			return;
		
		LocationInfo here = Input.location.lastData;
		bool nowInside = DistanceInMeters(here.latitude, here.longitude, latitude, longitude) <= radius;
		if(nowInside && !inside) {
			Debug.Log("Entered the geofence region");
			onEnter();
		}
		inside = nowInside;
	}
	
	/// <summary>
	/// Great-circle distance on a sphere of the Earth's mean radius.
	/// </summary>
	static double DistanceInMeters(double lat1, double lon1, double lat2, double lon2) {
		double toRad = Math.PI / 180;
		double dLat = (lat2 - lat1) * toRad;
		double dLon = (lon2 - lon1) * toRad;
		double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
			Math.Cos(lat1 * toRad) * Math.Cos(lat2 * toRad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
		// Haversine formula. For one degree of latitude, dLat is about 0.017453 and a is about
		// 0.0000762, which gives 6371000 × 0.017453, or about 111195 m.
		return 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
	}
}
