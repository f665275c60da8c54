using UnityEngine;

/// <summary>
/// Touch gestures on the characters; they are ignored while ignoreInput is set.
/// </summary>
public class GestureHandler : MonoBehaviour {
	
	public bool ignoreInput;
}
