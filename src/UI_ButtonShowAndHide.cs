/*
 * On press down, deactivates each object in targetsToDisable, then activates each in
 * targetsToEnable. An object listed in both ends up active.
 */
using UnityEngine;

public class UI_ButtonShowAndHide : MonoBehaviour 
{	
	public GameObject[] targetsToDisable;
	public GameObject[] targetsToEnable;
	
	void OnPress(bool isPressed)
	{
		if(!isPressed) return;
		
		for(int i=0; i < targetsToDisable.Length; i++)
		{
			NGUITools.SetActive(targetsToDisable[i], false);
		}
		
		for(int i=0; i < targetsToEnable.Length; i++)
		{
			NGUITools.SetActive(targetsToEnable[i], true);
		}
	}
}
