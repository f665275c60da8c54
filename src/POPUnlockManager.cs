/*
 * Toggles a group of panels; when a tapped unlock label's key is unlocked, it first points the
 * back button at that label's scene and fires it.
 */
using UnityEngine;

public class POPUnlockManager : MonoBehaviour
{
	public UIPanel[] panelsToHide;
	public UI_MenuButton _backButton;
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	public void ToggleBackgrounds(GameObject sender) {
		if(sender != null) {
			Debug.Log(sender.name);
			UI_UnlockLabel _label = sender.GetComponent<UI_UnlockLabel>();
			if(Unlocks.getUnlock(_label.PlayerPrefKey)) {
				_backButton.sceneToLoad = _label.SceneShortcut;
				_backButton.OnPress(false);
			}
		}
		
		foreach(UIPanel panel in panelsToHide) {
			panel.gameObject.SetActive(!panel.gameObject.activeSelf);
		}
	}
	
	public void BackButtonPress() {
		// The first panel's state stands for the group: if it is visible, back leaves the scene,
		// otherwise back restores the panels.
		if(panelsToHide[0].gameObject.activeSelf) {
			_backButton.OnPress(false);
		} else {
			ToggleBackgrounds(null);
		}
	}
}
