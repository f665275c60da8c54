/*
 * Lets one button pick a ship. On release it always switches the shared ShipController to this
 * ship. Only for an unlocked ship does it record that ship as last tracked, relabel the explore
 * button, and show the activate button wired with this ship's three audio sources.
 */
using UnityEngine;

public class ShipSelectButton : MonoBehaviour {
    [SerializeField]
    private ShipController shipController = null;
    [SerializeField]
    private ShipController.MOSShip ship;
    [SerializeField]
    private LastShipManager lastShip = null;
    [SerializeField]
    private UILabel exploreMoreLabel = null;
    [SerializeField]
    private ShipsActivateButton activateButton = null;
    [SerializeField]
    private AudioSource shipActivateAudio = null;
    [SerializeField]
    private AudioSource shipIdleAudio = null;
    [SerializeField]
    private AudioSource shipDeactivateAudio = null;
	
    private void OnPress(bool isPressed) {
        if (!isPressed) {
            this.shipController.SwitchShip(this.ship);
            if (Unlocks.ShipIsUnlocked(this.ship)) {
                this.lastShip.lastShipTracked = this.ship;
                this.exploreMoreLabel.text = "EXPLORE MORE";
                NGUITools.SetActive(this.activateButton.gameObject, true);
                this.activateButton.ChangeState(true);
                // The sources are reassigned on every selection, so the activate button plays the
                // sounds of whichever unlocked ship was chosen last.
                this.activateButton.shipActivateAudio = this.shipActivateAudio;
                this.activateButton.shipIdleAudio = this.shipIdleAudio;
                this.activateButton.shipDeactivateAudio = this.shipDeactivateAudio;
            } else {
                // Locked ships still switch the displayed ship above but hide the activate button.
                NGUITools.SetActive(this.activateButton.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Runs the release path from code, as if the player had tapped this button.
    /// </summary>
    public void ForcePress() {
        this.OnPress(false);
    }
}
