/*
 * Pressing the button takes one photo, unless a photo is pending or the instructions are showing.
 * It pauses character animation, hides the rescan and rotation UI, plays a shutter sound and
 * disables every UI camera before TakePhoto. It then slides the listed buttons and unchecks the
 * listed checkboxes. canTakePhoto stays false until photoPreviewShown calls ReEnableUICamera,
 * which turns the cameras back on.
 */
using UnityEngine;
using System.Collections;

public class TakeScreenshotButton : MonoBehaviour {
	
	public AudioClip cameraAudioClip;
	public UIButton [] buttonsToSlide;
	public bool	slideHorizontal;
	
	public UICheckbox[] buttonsToUncheck;
	
	public MOSPhotoCamera photoManager;
	public InteractManager sceneManager;
	public Camera[] uiCameras;
	public GameObject rescanButtonRoot;
	public GameObject rotateSliderRoot;
	
	float buttonDelta;
	public bool slideIn = true;
	bool canTakePhoto = true;
	
	// called every time we're enabled
	private void OnEnable()
	{
		photoManager.photoPreviewShown += ReEnableUICamera;
	}
	
	// called every time we're disabled
	private void OnDisable()
	{
		photoManager.photoPreviewShown -= ReEnableUICamera;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Slide distance: one screen width plus 1, or one height plus 3. An 800-pixel-wide screen
		// gives 801.
		buttonDelta = slideHorizontal ? Screen.width + 1 : Screen.height + 3;
	}
	
	void OnPress(bool isPressed)
	{
		Debug.Log("TakeScreenshotButton.OnPress: " + isPressed + " cantakePhoto = " + canTakePhoto);
		if(enabled && isPressed == true)
		{
			if(!canTakePhoto || sceneManager.InstructionsAreShowing)
			{
				return;
			}
			
			canTakePhoto = false;
			sceneManager.PauseAnimations();
			NGUITools.SetActive(rescanButtonRoot, false);
			NGUITools.SetActive(rotateSliderRoot, false);
			NGUITools.PlaySound(cameraAudioClip);
			foreach(Camera c in uiCameras)
			{
				c.enabled = false;
			}
			
			string savedPath = photoManager.TakePhoto();
			
			Debug.Log("Photo saved at location: " + savedPath);
			
			// special for send screenshot metrics
			Metrics.Event("screenshot_test_event");
			
			StartCoroutine(SlideButtons());
		}
	}
	
	IEnumerator SlideButtons()
	{
		for(int i=0; i < buttonsToSlide.Length; i++)
		{
			UIButton button = buttonsToSlide[i];
			
			Vector3 currPos = button.transform.localPosition;
			if (slideHorizontal)
			{
				// Sliding in moves buttons left by the slide distance; sliding out moves them
				// right.
				float newX = slideIn ? currPos.x - buttonDelta : currPos.x + buttonDelta;
				StartCoroutine(SlideButton(button, newX));
			}
		}
		
		for(int i=0; i < buttonsToUncheck.Length; i++)
		{
			buttonsToUncheck[i].isChecked = false;
		}
		
		yield return null;
	}
	
	IEnumerator SlideButton(UIButton theButton, float toValue)
	{
		float speed = 0.05f;
		float tParam = 0;
		
		// On screens taller than 1500 pixels, sliding in goes to a fixed x of -1152 instead.
		if(Screen.height > 1500 && slideIn)
		{
			toValue = -1152.0f;
		}
		
		
	
		// tParam grows by 0.05 per frame, about 20 frames in all. Each step lerps from the current
		// position rather than the start, so motion slows near the end, and reaching t = 1 lands
		// exactly on the target. The y and z positions are set to 0.
		while(tParam < 1)
		{
			tParam += speed;
			if(slideHorizontal)
			{
				theButton.transform.localPosition = new Vector3(Mathf.Lerp(theButton.transform.localPosition.x, toValue, tParam), 0, 0);
			}
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Besides restoring the cameras, this is the only place that re-enables photo taking.
	/// </summary>
	private void ReEnableUICamera()
	{
		Debug.Log("ReEnableUICamera()");
		
		foreach(Camera c in uiCameras)
		{
			c.enabled = true;
		}
		
		canTakePhoto = true;
	}
}
