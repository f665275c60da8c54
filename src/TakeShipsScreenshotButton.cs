/*
 * Takes a photo on press, disabling the UI cameras and the rescan button first, and blocks further
 * photos until the photo manager reports the preview closed. When the preview is shown, it swaps
 * the bottom and ships menus for the share icons and turns the UI cameras back on. Event
 * subscriptions follow this component's enabled state.
 */
using UnityEngine;

public class TakeShipsScreenshotButton : MonoBehaviour {
	
	public AudioClip cameraAudioClip;
	public MOSPhotoCamera photoManager;
	public Camera[]	uiCameras;

	[SerializeField] GameObject shareIcons;
	[SerializeField] GameObject bottomMenu;
	[SerializeField] GameObject shipsMenu;
	[SerializeField] GameObject rescanButton;

	private bool canTakePhoto = true;
	
	void OnEnable () {
		photoManager.photoPreviewShown += ShowShareStuff;
		photoManager.photoPreviewClosed += EnablePhotos;
	}
	
	void OnDisable () {
		photoManager.photoPreviewShown -= ShowShareStuff;
		photoManager.photoPreviewClosed -= EnablePhotos;
	}
	
	void OnPress (bool isPressed)
	{	
		if (enabled && isPressed){
			if (!canTakePhoto){
				return;
			}
			
			// If a user-defined target exists but is not tracked, no photo is taken; with no such
			// target the photo proceeds.
			GameObject _udtRoot = GameObject.Find("ImageTarget(Clone)");
			if (_udtRoot){
				ShipsUDTTrackableEventHandler _udtEventHandler = _udtRoot.GetComponent<ShipsUDTTrackableEventHandler>();
				
				if (!_udtEventHandler.isTrackingFound){
					return;
				}
			}
			
			if (rescanButton){
				NGUITools.SetActive(rescanButton, false);
			}
			
			canTakePhoto = false;
			NGUITools.PlaySound(cameraAudioClip);

			foreach (Camera _cam in uiCameras){
				_cam.enabled = false;
			}
			
			string photo = photoManager.TakePhoto();

			Debug.Log("Photo saved at location: " + photo);
		}
	}
	
	void ShowShareStuff (){		
		NGUITools.SetActive(bottomMenu, false);
		NGUITools.SetActive(shipsMenu, false);
		
		NGUITools.SetActive(shareIcons, true);
		
		foreach(Camera c in uiCameras){
			c.enabled = true;
		}
	}
	
	void EnablePhotos (){
		canTakePhoto = true;
	}
}
