using UnityEngine;

/// <summary>
/// Countdown panel of the main menu; it takes no presses until the menu's start sequence ends.
/// </summary>
public class Countdown : MonoBehaviour {
	
	public static bool disabledPopups = true;
}
