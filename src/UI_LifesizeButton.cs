/*
 * Toggle handler: active picks the UDT instructions and inactive picks lifesize, and the two calls
 * always agree on the mode. Either way it shows the continue button and hides the rotation slider
 * elements.
 */
using UnityEngine;

public class UI_LifesizeButton : MonoBehaviour {
	
	public InteractManager interactMgr;
	public UIButton continueButton;
	
	public GameObject[] rotationSliderElements;
	
	void OnActivate(bool isActive)
	{
		Debug.Log("UI_LifesizeButton.OnActivate");
		interactMgr.ShowUDTInstructions(isActive);
		interactMgr.ShowLifesizeInstructions(!isActive);
		
		NGUITools.SetActive(continueButton.gameObject, true);
		
		for(int i = 0; i < rotationSliderElements.Length; i++)
		{
			NGUITools.SetActive(rotationSliderElements[i], false);
		}
	}
}
