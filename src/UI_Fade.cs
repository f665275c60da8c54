/*
 * Fades the UIWidget on this object to opaque or transparent, optionally on Start.
 */
using UnityEngine;
using System.Collections;

public class UI_Fade : MonoBehaviour {
	
	private UIWidget wid;
	public bool fadeOnStart = true;
	
	void Start () {
		if(fadeOnStart)
			StartCoroutine(FadeUI(true));
	}
	
	public IEnumerator FadeUI(bool fadeIn, bool gradualFade = true){
		wid = gameObject.GetComponent<UIWidget>();
		float targetAlpha = fadeIn ? 1f : 0f;
		float speed = 1f;
		float tParam = 0f;
		
		if(gradualFade) {		
			// Starts from the opposite extreme, not from the current alpha, and takes about one
			// second because tParam gains deltaTime each frame.
			while (tParam < 1) {
			    tParam += Time.deltaTime * speed;
			    wid.alpha = Mathf.Lerp(1-targetAlpha, targetAlpha, tParam);
			    yield return null;
			}
		}
		else wid.alpha = targetAlpha;
	}
	
	void Update () {
	
	}
}
