/*
 * In the 2D scene, pressing the button plays a shutter sound, disables every UI camera and takes a
 * photo. When the preview is shown, the bottom menu is swapped for the share icons and the cameras
 * come back. Only when the preview closes can another photo be taken, and each filter button's
 * filterApplied is then cleared.
 */
using UnityEngine;

public class TakeScreenshotButton2D : MonoBehaviour {
	
	public AudioClip cameraAudioClip;
	
	public MOSPhotoCamera photoManager;
	public Interact2DManager sceneManager;
	public Camera[] uiCameras;
	
	[SerializeField]
	private GameObject shareIcons;
	[SerializeField]
	private GameObject bottomMenu;
	[SerializeField]
	private ApplyPhotoFilterButton[] filterButtons;
	
	bool canTakePhoto = true;
	
	// called every time we're enabled
	private void OnEnable()
	{
		photoManager.photoPreviewShown += ShowShareStuff;
		photoManager.photoPreviewClosed += EnablePhotos;
	}
	
	// called every time we're disabled
	private void OnDisable()
	{
		photoManager.photoPreviewShown -= ShowShareStuff;
		photoManager.photoPreviewClosed -= EnablePhotos;
	}
	
	void OnPress(bool isPressed)
	{
		if(enabled && isPressed == true)
		{
			if(!canTakePhoto || sceneManager.InstructionsAreShowing)
			{
				return;
			}
			
			// Stays false through the whole preview, until photoPreviewClosed calls EnablePhotos.
			canTakePhoto = false;
			NGUITools.PlaySound(cameraAudioClip);
			foreach(Camera c in uiCameras)
			{
				c.enabled = false;
			}
			
			string savedPath = photoManager.TakePhoto();
			
			Debug.Log("Photo saved at location: " + savedPath);
		}
	}
	
	private void ShowShareStuff()
	{
		Debug.Log("ShowShareStuff()");
		NGUITools.SetActive(bottomMenu, false);
		NGUITools.SetActive(shareIcons, true);
		
		foreach(Camera c in uiCameras)
		{
			c.enabled = true;
		}
	}
	
	private void EnablePhotos()
	{
		Debug.Log("We can take photos again...");
		canTakePhoto = true;
		foreach(ApplyPhotoFilterButton f in filterButtons)
		{
			f.filterApplied = false;
		}
	}
}
