/*
 * Opens the side-menu dialog named after this object, unless a dialog animation runs.
 */
using UnityEngine;

public class UI_SettingsButton : MonoBehaviour {
	
	public UI_SideMenu sm;
	
	void OnPress(bool isPressed)
	{
		if(!isPressed && !sm.disableButtons) {
			sm.OpenDialog(transform.name);
		}
	}
}
