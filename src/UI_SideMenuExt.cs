/*
 * Slides an extra menu part horizontally to a given x in about 20 frames of fixed 0.05 steps. Its
 * Awake also sets the app-wide target frame rate to 120.
 */
using UnityEngine;
using System.Collections;

public class UI_SideMenuExt : MonoBehaviour {
	
	
	void Awake() {
		
		Application.targetFrameRate = 120;	
		
	}
	
	public void Slide(bool showMenu, float endValue) {
		StartCoroutine(LockMenu(showMenu, endValue));
	}
	
	private IEnumerator LockMenu(bool showMenu, float endValue) {
		
		float speed = 0.05f;
		float tParam = 0;
		
		while(tParam < 1f) {
			tParam += speed;
			
			transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, endValue, tParam), 0, 0);
			
			yield return null;
		}
	}
	
}
