/*
 * Controls whether the rescan button is visible. It starts hidden; other code calls
 * EnableRescanButton to change that.
 */
using UnityEngine;

public class RescanButton : MonoBehaviour {
	
	public GameObject theButton;
	
	// Use this for initialization
	void Start () 
	{
		EnableRescanButton(false);		
	}
	
	public void EnableRescanButton(bool enable)
	{			
		NGUITools.SetActive(theButton, enable);
	}
}
