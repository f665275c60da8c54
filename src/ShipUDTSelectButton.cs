/*
 * Shown only when its ship is unlocked; on release it saves the ship as current, has the trackable
 * handler show it and resets the activate button.
 */
using UnityEngine;

public class ShipUDTSelectButton : MonoBehaviour {

	[SerializeField] private ShipController.MOSShip ship;
	
	public ShipsUDTTrackableEventHandler teh;
	
	[SerializeField] private ShipsActivateButton activateButton;
	
	void Start (){
		NGUITools.SetActive(gameObject, Unlocks.ShipIsUnlocked(ship));
	}
	
	void OnPress(bool isPressed){
		if (!isPressed){
			// teh is set by the trackable handler when tracking is found, so earlier presses do
			// nothing.
			if (teh){
				PlayerPrefs.SetString(ShipsUDTSceneManager.shipPlayerPref, ship.ToString());
				PlayerPrefs.Save();
				
				teh.EnableCurrentShipModel();
				
				activateButton.ChangeState();
			}
		}
	}
}
