/*
 * Shows the unlocked or locked text and color for PlayerPrefKey, refreshed on Start, enable and
 * disable; at Start the object deactivates itself if the key's unlock is not yet available.
 */
using UnityEngine;

public class UI_UnlockLabel : MonoBehaviour {
	public string SceneShortcut;
	public string PlayerPrefKey;
	public UILabel label;
	public UISprite background;
    public string unlockedLabel = "USE NOW";
    public string lockedLabel = "UNLOCK";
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
