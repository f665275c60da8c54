using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Takes the photo: captures the screen to a file at the end of the frame, shows the preview, and
/// lays the chosen power filter's overlay over it.
/// </summary>
public class MOSPhotoCamera : MonoBehaviour {
	
	public enum PowerFilters { None, Premiere, HeatVision, XRayVision };
	
	public GameObject preview;
	/// <summary>
	/// One overlay per filter, in the enum's order after None.
	/// </summary>
	public GameObject[] filterOverlays;
	
	public event System.Action photoPreviewShown;
	public event System.Action photoPreviewClosed;
	
	public string TakePhoto() {
		string path = Path.Combine(Application.persistentDataPath, "photo.png");
		StartCoroutine(CaptureAndShow(path));
		return path;
	}
	
	/// <summary>
	/// Waits for the end of the frame, once the cameras the caller turned off have stopped drawing.
	/// </summary>
	IEnumerator CaptureAndShow(string path) {
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot(path);
		ShowPreview();
	}
	
	public void ShowPreview() {
		preview.SetActive(true);
		if(photoPreviewShown != null) photoPreviewShown();
	}
	
	public void ClosePreview() {
		preview.SetActive(false);
		ShowOverlay(PowerFilters.None);
		if(photoPreviewClosed != null) photoPreviewClosed();
	}
	
	public IEnumerator ApplyPowerFilterOverlay(PowerFilters filter) {
		ShowOverlay(filter);
		yield break;
	}
	
	void ShowOverlay(PowerFilters filter) {
		for(int i = 0; i < filterOverlays.Length; i++)
			filterOverlays[i].SetActive(i == (int)filter - 1);
	}
}
