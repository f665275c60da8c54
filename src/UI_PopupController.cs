using UnityEngine;

public class UI_PopupController : MonoBehaviour {
	public Transform portraitParent;
	void OnEnable () {
		// Only in the Interact scene, the portrait parent shrinks to 65%.
		if(Application.loadedLevelName == "Interact") {
			if(portraitParent!=null) {
				portraitParent.localScale = new Vector3(0.65f,0.65f,1);
				Debug.Log("Make small for portrait");
			}
		}
	}
	
	/// <summary>
	/// Clears the global popup flag before hiding this popup.
	/// </summary>
	void DismissPopup() {
		UI_Main.popupActive = false;
		gameObject.SetActive(false);
	}
}
