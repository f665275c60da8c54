using UnityEngine;

/// <summary>
/// Sits on each ship model of the user-defined target, with what the activate button drives.
/// </summary>
public class UDTShipInfo : MonoBehaviour {
	
	public Animation theShip;
	public AudioSource activateAudio;
	public AudioSource deactivateAudio;
	public AudioSource idleAudio;
	public GameObject blackZeroTerraform;
}
