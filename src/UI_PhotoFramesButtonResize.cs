/*
 * At startup, scales this object uniformly to 25 on screens narrower than 600 pixels; otherwise
 * the scale is left unchanged.
 */
using UnityEngine;
using System.Collections;

public class UI_PhotoFramesButtonResize : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{	
		
		if(Screen.width < 600)
		{
			transform.localScale = Vector3.one * 25.0f;
		}
		
		yield return null;
	}
}
