using UnityEngine;

/// <summary>
/// Remembers the last unlocked ship picked, which ExploreMoreButton saves for the next scene.
/// </summary>
public class LastShipManager : MonoBehaviour {
	
	public ShipController.MOSShip lastShipTracked;
}
