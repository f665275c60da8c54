/*
 * Ship-menu variant of the unlock label: text and background color follow getUnlock(PlayerPrefKey)
 * on Start, enable and disable, and Start hides the object when isUnlockAvailable is false.
 */
using UnityEngine;

public class UI_UnlockLabelShips : MonoBehaviour {
	public string SceneShortcut;
	public string PlayerPrefKey;
	public UILabel label;
	public UISprite background;
    public string unlockedLabel = "USE NOW";
    public string lockedLabel = "ACCESS";
	public Color unlockedColor = Color.white;
	public Color lockedColor = Color.red;
	
	void Start () {
		setLabel();

		if(!Unlocks.isUnlockAvailable(PlayerPrefKey)) {
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable () {
		setLabel ();
	}
	
	void OnDisable () {
		setLabel();
	}
	
	public void setLabel() {
		if(Unlocks.getUnlock(PlayerPrefKey)) {
			label.text = unlockedLabel;
			background.color = unlockedColor;
		} else {
			label.text = lockedLabel;
			background.color = lockedColor;
		}
	}
}
