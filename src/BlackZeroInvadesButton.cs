/*
 * Shows whether Black Zero is locked. Start hides the lock icon once Unlocks reports it open.
 * Releasing the button while it is still locked opens the explanatory popup.
 */
using UnityEngine;

public class BlackZeroInvadesButton : MonoBehaviour {
    [SerializeField]
    private GameObject lockIcon = null;
    [SerializeField]
    private GameObject blackZeroPopup = null;

	// Use this for initialization
	void Start () {
	    if(Unlocks.BlackZeroInvades) {
            NGUITools.SetActive(this.lockIcon, false);
        }
	}
	
	public void OnPress(bool isPressed) {
        
		bool passedGPSCheck = false;
        if (!isPressed && !passedGPSCheck) {
            if (!Unlocks.BlackZeroInvades) {
                NGUITools.SetActive(this.blackZeroPopup, true);
            }
        }
    }
}
