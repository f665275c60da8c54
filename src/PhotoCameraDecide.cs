using UnityEngine;

/// <summary>
/// Photo camera of the decide screen: its preview event tells the listeners that the preview is
/// showing, and the preview can be placed and scaled.
/// </summary>
public class PhotoCameraDecide : MOSPhotoCamera {
	
	public new event System.Action<bool> photoPreviewShown;
	
	void Awake() {
		base.photoPreviewShown += delegate {
			if(photoPreviewShown != null) photoPreviewShown(true);
		};
	}
	
	/// <summary>
	/// Puts the preview's top edge top pixels below the top of the screen, scaled by scale.
	/// </summary>
	public void PositionPreviewFromTopAndScale(float top, float scale) {
		preview.transform.localPosition = new Vector3(0, Screen.height * 0.5f - top, 0);
		preview.transform.localScale = Vector3.one * scale;
	}
}
