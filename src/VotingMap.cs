using UnityEngine;

/// <summary>
/// The map screen: the slippy map and the location service's popup.
/// </summary>
public class VotingMap : MonoBehaviour {
	
	public GPSPopup gpsPopup;
	public Map map;
}
