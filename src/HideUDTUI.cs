/*
 * On release of a press, tells the assigned target handler to force cancellation.
 */
using UnityEngine;

public class HideUDTUI : MonoBehaviour {

	[SerializeField] private UserDefinedTargetEventHandler targetEventHandler;
	
	void OnPress (bool isPressed)
	{
		if (!isPressed){
			targetEventHandler.forceCancellation = true;
		}
	}
}
