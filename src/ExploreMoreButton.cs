/*
 * Labels the explore button once at least one ship is unlocked. On release, it saves the last
 * tracked ship's name under the ships scene's preference key.
 */
using UnityEngine;

public class ExploreMoreButton : MonoBehaviour {
    [SerializeField]
    private UILabel exploreMoreLabel = null;
    [SerializeField]
    private LastShipManager lastShip = null;

	// Use this for initialization
	void Start () {
        if (Unlocks.NumberOfShipsUnlocked() >= 1) {
            this.exploreMoreLabel.text = "EXPLORE MORE";
        }
	}

    private void OnPress(bool isPressed) {
        // NGUI calls OnPress with false on release. The empty-label check skips saving while the
        // label has no text.
        if (!isPressed && !string.IsNullOrEmpty(exploreMoreLabel.text)) {
            PlayerPrefs.SetString(ShipsUDTSceneManager.shipPlayerPref, lastShip.lastShipTracked.ToString());
        }
    }
}
