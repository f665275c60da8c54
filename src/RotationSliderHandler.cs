/*
 * Turns a slider value from 0 to 1 into a Y rotation of toRotate, keeping the X and Z angles.
 * SwapCharacter picks the transform and moves the slider to match it.
 */
using UnityEngine;

public class RotationSliderHandler : MonoBehaviour 
{
	public Transform toRotate;
	
	public UISlider theSlider;
	
	public GameObject sliderRoot;
	
	private void OnSliderChange(float val)
	{		
		// For example, a slider value of 0.25 gives 90 degrees.
		float sliderVal = val * 360f;
		
		if(toRotate == null) return;

		Vector3 theRot = toRotate.localRotation.eulerAngles;
		Quaternion toQ = Quaternion.Euler(theRot.x, sliderVal, theRot.z);
		toRotate.localRotation = toQ;
	}
	
	public void SwapCharacter(Transform character, InteractManager.InteractMode currentMode)
	{
		Debug.Log("SwapCharacter");
		toRotate = character;
		
		// if we're null, just reset the slider back to init position
		if(toRotate == null)
		{
			theSlider.sliderValue = 0;
			NGUITools.SetActive(sliderRoot, false);
			return;
		}
		
		// Don't show during UDT
		if(currentMode == InteractManager.InteractMode.UDT) return;
		
		NGUITools.SetActive(sliderRoot, true);
		float yRot = toRotate.localRotation.eulerAngles.y;
		// This is the inverse of the slider mapping: a yaw of 180 gives 0.5. Because eulerAngles.y
		// lies in [0, 360), the value stays in [0, 1).
		theSlider.sliderValue = yRot / 360f;
	}
}
