using UnityEngine;

/// <summary>
/// Ships on a user-defined target: the ship to show there is saved under shipPlayerPref.
/// </summary>
public class ShipsUDTSceneManager : MonoBehaviour {
	
	public static string shipPlayerPref = "ShipsUDT";
}
