/*
 * Toggles the side-menu extensions on their own: each release slides them to show_value or back to
 * 0. show_value defaults to -350 and doubles to -700 on screens wider than 1024.
 */
using UnityEngine;

public class UI_SideMenuTrigger : MonoBehaviour {
	
	public UI_SideMenuExt[] extensions;
	public float show_value = -350f;
	private bool _menuHidden;
	
	// Use this for initialization
	void Start () {
		_menuHidden = true;
		
		if(Screen.width > 1024)
			show_value *= 2;
	}
	
	void OnPress(bool isPressed)
	{
		if(!isPressed) {
			print("drop false");
			TriggerMenu(_menuHidden);
		}
	}

	private void TriggerMenu(bool showMenu) {
		float endValue = showMenu ? show_value : 0;
		
		foreach(UI_SideMenuExt ext in extensions) {
			ext.Slide(showMenu, endValue);	
		}
		
		_menuHidden = !showMenu;
	}
}
