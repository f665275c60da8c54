using UnityEngine;

/// <summary>
/// Tab button of the decide screen: releasing it tells the listeners that the tab changed.
/// </summary>
public class UI_ButtonActions : MonoBehaviour {
	
	public static event System.Action SwitchedTabsEvent;
	
	void OnPress(bool isPressed) {
		if(!isPressed && SwitchedTabsEvent != null)
			SwitchedTabsEvent();
	}
}
